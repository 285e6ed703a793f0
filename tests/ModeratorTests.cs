/*
 * Drives the moderator scene built from a JSON question set and checks the text rows its view
 * shows and the commands next, switch, reset and upload. It also checks the guard messages logged
 * when commands come before the game state or player exists, and the user file written to the test
 * database. Data finds files in a data folder next to this source, Questions reduces a
 * question-set file to comparable strings, and StepUntil advances frames with short sleeps because
 * loading happens off the frame loop.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>The moderator's view, run through the moderator scene.</summary>
public class ModeratorTests
{
    /// <summary>
    /// CallerFilePath fills here with this source file's path, so the data folder is found whatever
    /// the working directory is.
    /// </summary>
    public static string Data(string name, [CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "data", name);
    }

    /// <summary>Each question of a question-set file as "text: items".</summary>
    public static List<string> Questions(string file)
    {
        // Only each question's text and items are compared, joined with commas, so two files match
        // when those agree.
        return JsonConvert.DeserializeObject<SessionSettings>(File.ReadAllText(file)).questions
            .Select(q => q.settings.text + ": " + string.Join(",", q.settings.objects)).ToList();
    }

    /// <summary>Runs frames at about real speed (the question set is read off the frame loop) until done, at most 25.</summary>
    public static void StepUntil(System.Func<bool> done)
    {
        // done is checked before each frame, and at most 25 frames of 40 ms, about one second, are
        // run; if done never holds, the loop just ends and the caller's assertions report the
        // failure.
        for (int frame = 0; frame < 25 && !done(); frame++)
        {
            EngineLoop.Step();
            Thread.Sleep(40);
        }
    }

    static ModeratorScene Moderator()
    {
        var scene = ModeratorScene.Build(SceneFixture.Options("questions", Data("moderator-questions.json")));
        // the client connects, the view finds the game state and its player and shows the pages
        StepUntil(() => scene.View().Count == 6);
        return scene;
    }

    [Fact]
    public void ViewShowsARowPerPageOfTheQuestionSet()
    {
        var scene = Moderator();
        string session = GameStateInterface.instance.sessionID;
        List<string> view = scene.View();

        // The header shows only the last four characters of the session ID.
        Assert.StartsWith($"| Session {session.Substring(session.Length - 4)} | Seconds Online: ", view[0]);
        Assert.EndsWith(" | Users Online: 0", view[0]);
        string q1 = "| Q1: Watch the talk, then rank these planets by mass, heaviest first. | Page ";
        Assert.Equal(new[]
        {
            q1 + "1 | Media Window | 4 items | 0 responses | Open",
            q1 + "2 | Round 1 | 4 items | 0 responses | Closed",
            q1 + "3 | Round 2 | 4 items | 0 responses | Closed",
            "| Q2: Rank these metals by melting point, highest first. | Page 4 | Round 1 | 5 items | 0 responses | Closed",
            "| MaximizeQuestions: False",
        }, view.Skip(1));

        // switch flips MaximizeQuestions, so the last row turns from False to True.
        Assert.True(scene.Command("switch"));
        Assert.Equal("| MaximizeQuestions: True", scene.View().Last());
    }

    [Fact]
    public void NextOpensTheNextPage()
    {
        var scene = Moderator();
        // Two frames: the command acts in the first and settles in the next.
        Assert.True(scene.Command("next"));
        EngineLoop.Run(2);

        Assert.Equal(1, GameStateInterface.instance.activePageID);
        // Page labels start at 1 while activePageID starts at 0, so active page 1 is the row "Page
        // 2", view[2].
        Assert.EndsWith("Page 2 | Round 1 | 4 items | 0 responses | Open", scene.View()[2]);
        Assert.EndsWith("Closed", scene.View()[3]);
    }

    [Fact]
    public void ResetStartsANewSessionWithTheQuestionSetFetchedAgain()
    {
        var scene = Moderator();
        var gameState = GameStateInterface.instance;
        scene.Command("next");
        EngineLoop.Run(2);
        string session = gameState.sessionID;

        scene.Command("reset");
        // The question set is applied once at start and again after reset, so a second log line
        // means the new session is loaded.
        StepUntil(() => SceneFixture.Log.Count(l => l == "Set Question in GameStateInterface") == 2);
        EngineLoop.Step();  // the view redraws

        Assert.NotEqual(session, gameState.sessionID);
        Assert.Equal(0, gameState.activePageID);
        Assert.EndsWith("Closed", scene.View()[2]);
        Assert.Contains("Clearing Aggregation Queue", SceneFixture.Log);
    }

    [Fact]
    public void UploadWritesTheFilesQuestionsAsTheQuestionSet()
    {
        var scene = Moderator();
        string node = Path.Combine(SceneFixture.DatabaseRoot, "questionSet.json");
        // Deleting the node first makes the later read prove that upload wrote it.
        File.Delete(node);

        Assert.True(scene.Command("upload " + Data("upload-questions.json")));
        EngineLoop.Run(2);

        Assert.Equal(Questions(Data("upload-questions.json")), Questions(node));
    }

    [Fact]
    public void CommandsBeforeTheGameStateOrPlayerIsFoundAnswerWithTheGuards()
    {
        // No frame is stepped, so reset and next meet no game state and log their guards.
        var scene = ModeratorScene.Build(SceneFixture.Options("questions", Data("moderator-questions.json")));
        scene.Command("reset");
        scene.Command("next");
        EngineLoop.Step();  // the game state is found; the client connects only next frame
        // After one frame the game state is found but no player is connected, so upload logs
        // PLAYER NOT FOUND and pushes nothing.
        scene.Command("upload " + Data("upload-questions.json"));

        Assert.Contains("Gamestate not present; cannot reset server", SceneFixture.Log);
        Assert.Contains("Gamestate not present; cannot open next page", SceneFixture.Log);
        Assert.Contains("PLAYER NOT FOUND", SceneFixture.Log);
        Assert.DoesNotContain("Pushed", SceneFixture.Log);
        Assert.False(scene.Command("open"));
    }

    [Fact]
    public void LocalPlayersUserChecksInToTheDatabase()
    {
        Moderator();
        User user = GameStateInterface.instance.localPlayer.user;
        string file = Path.Combine(SceneFixture.DatabaseRoot, "users", user.username + ".json");

        // The file is polled for up to five seconds of wall time, not a frame count.
        var clock = Stopwatch.StartNew();
        while (!File.Exists(file) && clock.Elapsed.TotalSeconds < 5)
        {
            EngineLoop.Step();
            Thread.Sleep(20);
        }

        Assert.Equal(user.uniqueID, JsonConvert.DeserializeObject<User>(File.ReadAllText(file)).uniqueID);
    }
}
