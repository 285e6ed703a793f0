/*
 * Builds and runs the tester scene: Build starts the server, sets up AggregationTester with user
 * and trial counts from the options (8 and 5 by default) and the shared network manager, then
 * starts the local client; Run steps the engine a fixed number of frames and logs the results.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The tester scene: server, local client and AggregationTester with GameSpeedController.</summary>
public class TesterScene
{
    public NewNetworkManager network;
    public AggregationTester tester;

    public static TesterScene Build(Dictionary<string, string> options)
    {
        Host.Begin(options);
        var scene = new TesterScene { network = Host.NetworkManager() };
        Host.StartServer(scene.network);

        var g = new GameObject("Aggregation Tester");
        // Kept inactive while its fields are set; in Unity, Awake and OnEnable of added components
        // wait until SetActive(true).
        g.SetActive(false);
        scene.tester = g.AddComponent<AggregationTester>();
        scene.tester.numUsers = int.Parse(Host.Option(options, "users", "8"));
        scene.tester.trials = int.Parse(Host.Option(options, "trials", "5"));
        scene.tester.n = scene.network;
        g.AddComponent<GameSpeedController>();
        g.SetActive(true);

        scene.network.StartClient();
        return scene;
    }

    /// <summary>Runs the given number of frames as fast as it can.</summary>
    public void Run(int frames)
    {
        EngineLoop.Run(frames);
        Debug.Log($"Tester finished: {tester.biasList.Count} trials, mean bias {tester.biasMean}");
    }
}
