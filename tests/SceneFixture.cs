using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>What the scene tests share: a database folder of their own and the log of the run.</summary>
public static class SceneFixture
{
    /// <summary>
    /// A fresh folder for each run keeps test runs from seeing each other's data.
    /// </summary>
    public static readonly string DatabaseRoot = Path.Combine(Path.GetTempPath(), "swarm-tests-" + Guid.NewGuid().ToString("N"));
    public static readonly List<string> Log = new List<string>();

    static SceneFixture()
    {
        // The Firebase stand-in reads its root once, when it is first used.
        Environment.SetEnvironmentVariable("FIREBASE_DB_ROOT", DatabaseRoot);
        Application.logToConsole = false;
        // Log messages are collected here instead of printed. Only the message text is kept.
        Application.logMessageReceived += (condition, stackTrace, type) => Log.Add(condition);
    }

    /// <summary>Clears the log; call before building a scene.</summary>
    public static Dictionary<string, string> Options(params string[] pairs)
    {
        Log.Clear();
        var options = new Dictionary<string, string>();
        // An odd trailing key with no value is ignored.
        for (int i = 0; i + 1 < pairs.Length; i += 2) { options[pairs[i]] = pairs[i + 1]; }
        return options;
    }

    public static string SessionFile(string sessionID, string node)
    {
        return Path.Combine(DatabaseRoot, "Sessions", sessionID, node + ".json");
    }
}
