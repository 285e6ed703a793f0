using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Mirror;
using UnityEngine;

/// <summary>What every scene's host shares: prefabs, the network manager, the server's first second.</summary>
public static class Host
{
    /// <summary>The sample question set that ships with the main code.</summary>
    public static string SampleQuestionsURL
    {
        // RepoRoot is the folder above the one holding this file, so the sample set is found in
        // the source tree whatever the working directory is.
        get { return new Uri(Path.Combine(RepoRoot(), "src", "Assets", "StreamingAssets", "questionSet.json")).AbsoluteUri; }
    }

    public static string Option(Dictionary<string, string> options, string name, string fallback)
    {
        return options.TryGetValue(name, out var value) ? value : fallback;
    }

    /// <summary>A local path is taken as a file:// address.</summary>
    public static string ToURL(string address)
    {
        return address.Contains("://") ? address : new Uri(Path.GetFullPath(address)).AbsoluteUri;
    }

    static string RepoRoot([CallerFilePath] string hostSource = "")
    {
        // CallerFilePath is filled in at compile time with this file's own path. Callers must
        // leave the argument off.
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(hostSource), ".."));
    }

    /// <summary>Starts the engine afresh and registers the prefabs the server side loads by name.</summary>
    public static void Begin(Dictionary<string, string> options)
    {
        EngineLoop.Reset();
        EngineLoop.Initialize();
        Application.absoluteURL = Option(options, "url", "");

        var player = Prefab("Player");
        player.AddComponent<NetworkIdentity>();
        player.AddComponent<Player>();
        player.AddComponent<Messager>();
        Resources.Register("Player", player);

        var gameState = Prefab("GameStateInterface");
        gameState.AddComponent<NetworkIdentity>();
        gameState.AddComponent<GameStateInterface>();
        Resources.Register("GameStateInterface", gameState);

        var database = Prefab("DatabaseAccessor");
        database.AddComponent<NetworkIdentity>();
        // The "questions" option may be a local path or an address. Without it, the sample set in
        // the source tree is used.
        database.AddComponent<DatabaseAccessor>().questionSetURL = ToURL(Option(options, "questions", SampleQuestionsURL));
        Resources.Register("DatabaseAccessor", database);
    }

    /// <summary>A prefab is built inactive, then registered as an asset.</summary>
    public static GameObject Prefab(string name)
    {
        var g = new GameObject(name);
        // Made inactive before any component is added, so the template's own components never
        // wake. Only its instances start them.
        g.SetActive(false);
        return g;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent.transform, false);
        return g;
    }

    public static NewNetworkManager NetworkManager()
    {
        var g = new GameObject("New NetworkManager");
        // Inactive while the manager is added, so its Awake waits until playerPrefab is set and
        // the object is activated below.
        g.SetActive(false);
        var manager = g.AddComponent<NewNetworkManager>();
        manager.playerPrefab = (GameObject)Resources.Load("Player");
        g.SetActive(true);
        return manager;
    }

    /// <summary>
    /// Runs frames at real speed and hands each typed line to the scene, one a frame. "wait S" lets S seconds of
    /// frames run before the next line; "quit" or the end of the input ends the run.
    /// </summary>
    public static void Interactive(Func<string, bool> command)
    {
        // Console.ReadLine blocks, so a background thread reads the input. Being a background
        // thread, it does not keep the process alive after "quit".
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) { lines.Add(line); }
            // Marks the end of input. The loop ends only once every queued line has been taken.
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        int waitFrames = 0;
        for (long frame = 0; ; frame++)
        {
            EngineLoop.Step();
            // While waiting, typed lines stay queued. At most one line is taken per frame.
            if (waitFrames > 0) { waitFrames--; }
            else if (lines.TryTake(out string line))
            {
                // Split into at most two words, so the argument after "wait" is kept whole. An
                // empty line gives an empty first word and is skipped.
                string[] words = line.Trim().Split(' ', 2);
                if (words[0] == "quit") { return; }
                if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    // The count is truncated. At 1/60 s a frame, "wait 2" skips 120 frames and
                    // "wait 0.01" skips none.
                    waitFrames = (int)(seconds / EngineLoop.FrameSeconds);
                }
                else if (words[0] != "" && !command(line.Trim())) { Console.WriteLine($"> unknown command: {line}"); }
            }
            else if (lines.IsCompleted) { return; }
            Pace(clock, frame);
        }
    }

    /// <summary>Keeps frame number <paramref name="frame"/> from ending before its time.</summary>
    static void Pace(Stopwatch clock, long frame)
    {
        // Frame n should end at (n+1) frames of time. At 1/60 s, frame 9 ends at 166 ms, so at 150
        // ms elapsed this sleeps 16 ms. A frame that is late gets no sleep, so later frames catch
        // up back to back.
        long ahead = (long)((frame + 1) * EngineLoop.FrameSeconds * 1000) - clock.ElapsedMilliseconds;
        if (ahead > 0) { Thread.Sleep((int)ahead); }
    }

    /// <summary>The server comes up and runs for a second before anything connects.</summary>
    public static void StartServer(NetworkManager manager)
    {
        manager.StartServer();
        var clock = Stopwatch.StartNew();
        // Sixty paced frames. This is the one second of the summary when FrameSeconds is 1/60.
        for (int frame = 0; frame < 60; frame++)
        {
            EngineLoop.Step();
            Pace(clock, frame);
        }
    }
}
