/*
 * Starts the server through Host and the start's scenes, then checks a tester run saving its
 * session, a participant's ranking and follow-up answer reaching the saved session files, and a
 * question set that cannot be read. ConnectedPlayer is also how GameStateRulesTests gets its
 * server and local player.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mirror;
using UnityEngine;
using Xunit;

/// <summary>The server's session, run through the start's scenes.</summary>
public class ServerSessionTests
{
    [Fact]
    public void TesterSceneLogsTheBiasOfEachTrialAndSavesTheSession()
    {
        // Four users and three trials; before running, the page rounds already read 0, 1, 2, -1,
        // 0, 1.
        var scene = TesterScene.Build(SceneFixture.Options("users", "4", "trials", "3"));
        var gameState = GameStateInterface.instance;
        Assert.Equal(new[] { 0, 1, 2, -1, 0, 1 }, gameState.pageRounds.ToArray());

        scene.Run(500);

        Assert.Equal(3, SceneFixture.Log.Count(l => l.StartsWith("Calculated bias")));
        Assert.Equal(3, scene.tester.biasList.Count);
        // the question queue is set when the server loads it and again as each trial starts
        Assert.Equal(4, SceneFixture.Log.Count(l => l == "SetQuestionQueue: now running"));
        Assert.DoesNotContain(SceneFixture.Log, l => l.StartsWith("System.NullReferenceException"));
        string responses = File.ReadAllText(SceneFixture.SessionFile(gameState.sessionID, "QuestionResponses"));
        Assert.Contains("Tester 3", responses);
        string log = File.ReadAllText(SceneFixture.SessionFile(gameState.sessionID, "AggregationLog"));
        Assert.Contains("\"shownList\"", log);
        Assert.True(File.Exists(SceneFixture.SessionFile(gameState.sessionID, "Session")));
    }

    [Fact]
    public void RankingAndFollowUpAnswerGoThroughTheMessagerToTheSavedSession()
    {
        Player player = ConnectedPlayer();
        var gameState = GameStateInterface.instance;
        var items = gameState.pageSettings[0].objects;
        // Connection 99 is added as a client that owns no player yet, so the server runs with such
        // a connection present.
        NetworkServer.connections[99] = new NetworkConnectionToClient(99);  // a client still loading: it owns no player yet

        // The answer is the page's items reversed, with five moves allotted.
        player.LogRankingMessage(new QuestionResponse(0, player.user, items.AsEnumerable().Reverse().ToList(), items, new List<string>(), new List<string>(), 5));
        player.LogConfidenceMessage(new ConfidenceResponse(0, player.user, new List<float> { 75f }));
        EngineLoop.Run(200);

        Assert.Equal(1, gameState.responsesReceivedToPage[0]);
        // One response is enough here to move the active page from 0 to 1.
        Assert.Equal(1, gameState.activePageID);
        // The request for page 1 was answered with a group ranking of the page's items.
        var entry = gameState.aggregationLog.Single(e => e.page == 1);
        Assert.Equal(player.user.uniqueID, entry.user.uniqueID);
        Assert.Equal(items.OrderBy(i => i), entry.shownList.OrderBy(i => i));
        Assert.Contains(SceneFixture.Log, l => l.StartsWith("Received aggregated ranking for page 1"));
        string confidence = File.ReadAllText(SceneFixture.SessionFile(gameState.sessionID, "ConfidenceResponses"));
        Assert.Contains("75.0", confidence);
    }

    [Fact]
    public void UnreachableQuestionSetIsLoggedAndTheServerKeepsRunning()
    {
        // missing.json is never created in the test database, so loading fails.
        Host.Begin(SceneFixture.Options("questions", Path.Combine(SceneFixture.DatabaseRoot, "missing.json")));
        Host.StartServer(Host.NetworkManager());
        EngineLoop.Run(100);

        Assert.Contains(SceneFixture.Log, l => l.StartsWith("missing.json: Error:"));
        Assert.Contains(SceneFixture.Log, l => l.StartsWith("GameStateInterface is working"));
        // After the error the server still logs that it works, with no pages.
        Assert.Equal(0, GameStateInterface.instance.numPages);
    }

    /// <summary>Server up for a second, then the local client connects and gets its Player.</summary>
    public static Player ConnectedPlayer(params string[] options)
    {
        // Options clears the log, so each caller's log starts with this server.
        Host.Begin(SceneFixture.Options(options));
        var network = Host.NetworkManager();
        Host.StartServer(network);
        network.StartClient();
        // Five frames let the local client connect and get its Player, which must be the only
        // local one.
        EngineLoop.Run(5);
        return Object.FindObjectsOfType<Player>().Single(p => p.isLocalPlayer);
    }
}
