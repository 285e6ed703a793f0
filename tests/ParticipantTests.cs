using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The participant scene as the program joins it, driven by typed commands.</summary>
public class Participant
{
    public readonly ParticipantScene Scene;

    public Participant(string questions)
    {
        Scene = ParticipantScene.Build(SceneFixture.Options("questions", Data(questions)));
        // a first frame; the question set is read off the frame loop
        for (int i = 0; i < 100; i++)
        {
            EngineLoop.Step();
            if (GameStateInterface.instance.pageSettings.Count > 0) { break; }
            Thread.Sleep(20);
        }
    }

    /// <summary>A participant whose client has connected (the status counts down five seconds first).</summary>
    public static Participant Connected(string questions)
    {
        var p = new Participant(questions);
        // Six seconds outlasts the five-second countdown.
        p.Wait(6);
        Assert.True(p.Scene.flipChart.ready);
        return p;
    }

    public static string Data(string name, [CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "data", name);
    }

    /// <summary>One typed line; it acts in the next frame and its effects settle in the one after.</summary>
    public void Do(string line)
    {
        Assert.True(Scene.Command(line));
        EngineLoop.Run(2);
    }

    public void Wait(float seconds)
    {
        // The conversion truncates, so a fraction of a frame is dropped.
        EngineLoop.Run((int)(seconds / EngineLoop.FrameSeconds));
    }

    public List<string> Screen { get { return Scene.Screen(); } }

    public List<string> Tiles { get { return Scene.Tiles().Select(t => t.name).ToList(); } }

    public string Line(string start)
    {
        // This is null when no line starts with the given text.
        return Screen.FirstOrDefault(l => l.StartsWith(start));
    }
}

public class ParticipantSessionTests
{
    [Fact]
    public void SessionRunsFromConnectingThroughThreeRoundsToTheCompletionCode()
    {
        // The group ranking asserted to differ below depends on this seed.
        Random.InitState(7);  // the server's group rankings are drawn at random
        var p = new Participant("participant-async.json");
        // Before it connects, the screen holds only the connection line.
        Assert.StartsWith("| connection: You've been disconnected! Trying to reconnect in ", Assert.Single(p.Screen));

        // connected: the local player starts the FlipChart on the example
        p.Wait(6);
        FlipChartController flipChart = p.Scene.flipChart;
        Assert.Equal("| connection: Reconnected Successsfully!", p.Screen[0]);
        Assert.Equal("| Rank these fruits by sweetness, sweetest first. (Example Question)", p.Screen[1]);
        Assert.Equal(flipChart.exampleQuestion.objects, p.Tiles);
        Assert.Contains("begin (off)", p.Line("| buttons"));

        // the cursor drags the example into its desired order, then begin can be clicked
        p.Do("click show animation");
        // Twelve seconds gives the cursor animation time to finish.
        p.Wait(12);
        Assert.Equal(flipChart.exampleQuestionDesiredOrder, p.Tiles);
        Assert.Contains("begin,", p.Line("| buttons"));

        // round 1: the page's own items; a move; no follow-up on a first round ('top'); the next round comes at once
        p.Do("click begin");
        p.Do("click get started");
        Assert.Equal("| Q1: Rank these languages by speakers, most first. (Round 1)", p.Screen[1]);
        Assert.Equal(new[] { "English", "Hindi", "Mandarin", "Spanish" }, p.Tiles.OrderBy(t => t));
        // "drag 4 1" moves the tile in the fourth place (index 3) to the first place, which is
        // what MovedUp(…, 3) builds.
        List<string> ranking = MovedUp(p.Tiles, 3);
        p.Do("drag 4 1");
        Assert.Equal(ranking, p.Tiles);
        Assert.Equal("| 3 Moves Remaining, timer: 0:45", p.Line("| 3 Moves"));
        p.Do("click submit ranking");
        Assert.Equal("| Q1: Rank these languages by speakers, most first. (Round 2)", p.Screen[1]);
        Assert.StartsWith("| instructions: In <b>Round 1</b> you created the above ranking.", p.Screen[2]);
        Assert.Equal(ranking, p.Tiles);

        // round 2: the follow-up asks about the top item (in a smaller view); the next round waits for its answer
        RectTransform view = flipChart.followUpScreen.flipchartView;
        // The size is kept so the test can show that the follow-up's smaller view is undone by
        // round 3.
        Vector2 viewSize = view.sizeDelta;
        p.Do("click get started");
        ranking = MovedUp(ranking, 3);
        p.Do("drag 4 1");
        p.Do("click submit ranking");
        Assert.Equal("| Q1: Rank these languages by speakers, most first. (Round 2)", p.Screen[1]);
        Assert.Contains($"| follow-up: How confident are you that {ranking[0]} is the correct answer? [50%]", p.Screen);
        p.Do("slider top 60");
        Assert.EndsWith("[60%]", p.Line("| follow-up"));
        p.Do("click submit");
        Assert.Contains("Logging confidence for page 1", SceneFixture.Log);
        Assert.Equal("| Q1: Rank these languages by speakers, most first. (Round 3)", p.Screen[1]);
        Assert.Equal(ranking, p.Tiles);
        Assert.Equal(viewSize, view.sizeDelta);

        // see group: the cursor drags the tiles from the participant's ranking into the one the server sent
        List<string> group = GameStateInterface.instance.aggregationLog.Last().shownList;
        Assert.NotEqual(ranking, group);
        p.Do("click see group");
        Assert.Contains("get started (off)", p.Line("| buttons"));
        // The tiles reach the group ranking only once the animation ends.
        p.Wait(12);
        Assert.Equal(group, p.Tiles);
        Assert.Contains("get started,", p.Line("| buttons"));

        // round 3: submitting with no move asks first
        p.Do("click get started");
        p.Do("click submit ranking");
        Assert.Contains("| confirmation prompt: confirm or cancel", p.Screen);
        p.Do("click confirm");
        Assert.Contains($"| follow-up: How confident are you that {group[0]} is the correct answer? [50%]", p.Screen);

        // the end notice of an asynchronous session carries the completion code
        p.Do("click submit");
        // The expected code is rebuilt from today's date. The first six digits are split as
        // xxx-yyy, so "3141592653" gives "314-159".
        string seed = ((uint)System.DateTime.Today.GetHashCode()).ToString();
        Assert.Equal(new[]
        {
            "| connection: Reconnected Successsfully!",
            "| end: Your answers have been recorded. Thank you for participating!  If you need a completion code " +
                $"for this session, use: {seed.Substring(0, 3)}-{seed.Substring(3, 3)}"
        }, p.Screen);
        Assert.Contains("Logging confidence for page 2", SceneFixture.Log);
    }

    static List<string> MovedUp(List<string> ranking, int index)
    {
        // The item at the index goes to the front and the rest keep their order: "abcd" with index
        // 3 gives "dabc".
        var moved = new List<string>(ranking);
        moved.RemoveAt(index);
        moved.Insert(0, ranking[index]);
        return moved;
    }
}

public class ParticipantListRulesTests
{
    [Fact]
    public void MovesCountItemsAMovePastTheLimitIsRevertedAndUndoStepsBack()
    {
        var p = new Participant("participant-none.json");
        ListController list = p.Scene.flipChart.listController;
        list.Init(Rankings.Of("abcde"), false, false);
        // Two items may be moved. enforceFlipLimit makes a third one revert.
        list.counter.Init(2, false);
        list.enforceFlipLimit = true;
        EngineLoop.Run(2);

        p.Do("drag 5 1");
        // The moved tile now leads the list.
        ListElement moved = p.Scene.Tiles()[0];  // it flips from its old rank on the front to its new one on the back
        Assert.Equal(("5) e", "1) e"), (moved.frontLabel.text, moved.backLabel.text));
        p.Do("drag 5 2");
        Assert.Equal(Rankings.Of("edabc"), p.Tiles);
        p.Do("drag 1 2");  // e again: still two items moved
        Assert.Equal(Rankings.Of("deabc"), p.Tiles);
        p.Do("drag 5 1");  // c would be a third
        Assert.Equal(Rankings.Of("deabc"), p.Tiles);
        // The reverted move never entered the history.
        Assert.Equal(Rankings.Of("deabc"), list.moveHistory.GetCurrentMove());
        Assert.Equal("0 Moves Remaining", list.counter.GetComponentInChildren<TMPro.TMP_Text>().text);

        // Undo steps back from deabc to edabc to eabcd. Only e has moved, so one move is left.
        p.Do("click undo");
        p.Do("click undo");
        Assert.Equal(Rankings.Of("eabcd"), p.Tiles);
        Assert.Equal("1 Moves Remaining", list.counter.GetComponentInChildren<TMPro.TMP_Text>().text);
        p.Do("click undo");
        Assert.Equal(Rankings.Of("abcde"), p.Tiles);
        // At the start of the history, undo cannot be clicked.
        Assert.False(p.Scene.buttons["undo"].interactable);
    }
}

public class ParticipantTimerTests
{
    [Fact]
    public void TimerRunningOutSubmitsTheRankingOnce()
    {
        var p = Participant.Connected("participant-none.json");
        p.Do("click show animation");
        p.Wait(12);
        p.Do("click begin");
        p.Do("click get started");
        p.Wait(40);
        // At 40 seconds nothing has been submitted yet.
        Assert.DoesNotContain("Logging ranking for page 0", SceneFixture.Log);

        p.Wait(10);
        // At 50 seconds exactly one submission has gone out, so the expiry does not resubmit on
        // later frames.
        Assert.Single(SceneFixture.Log, l => l == "Logging ranking for page 0");
    }
}

public class ParticipantSanitizeTests
{
    [Theory]
    [InlineData("dcba", "dcba")]
    [InlineData("badb", "badc")]    // a duplicate is dropped, the missing item goes last
    [InlineData("axbycd", "abcd")]  // items not on the page are dropped
    [InlineData("db", "dbac")]      // missing items follow in the page's order
    public void SanitizedRankingHoldsEachOfThePagesItemsOnce(string submitted, string sanitized)
    {
        EngineLoop.Reset();
        var g = new GameObject("GameStateInterface");
        // The object stays inactive, so the components' Awake and OnEnable do not run, and only
        // SanitizeRanking is exercised.
        g.SetActive(false);
        var gameState = g.AddComponent<GameStateInterface>();
        // Page 0 holds other items, so the result shows that page index 1 is the one used.
        gameState.pageSettings.Add(new QuestionSettings { objects = Rankings.Of("xyz") });
        gameState.pageSettings.Add(new QuestionSettings { objects = Rankings.Of("abcd") });
        var f = g.AddComponent<FlipChartController>();
        f.gameState = gameState;

        Assert.Equal(Rankings.Of(sanitized), f.SanitizeRanking(Rankings.Of(submitted), 1));
    }
}

public class ParticipantFollowUpTests
{
    [Fact]
    public void TopAndBottomAnswersAreTheActiveSlidersValues()
    {
        var p = Participant.Connected("participant-topbot.json");
        FollowUpScreenController screen = p.Scene.flipChart.followUpScreen;
        screen.gameObject.SetActive(true);
        screen.EnableTopAndBotQuestion("Gold", "Tin", RankingType.scaled);
        p.Do("slider top 90");
        p.Do("slider bot 20");

        Assert.Equal(new List<float> { 90, 20 }, screen.GetResponses());
        Assert.Contains("| follow-up: How sure are you that Gold belongs in the highest place? [90%]", p.Screen);
        Assert.Contains("| follow-up: How sure are you that Tin belongs in the lowest place? [20%]", p.Screen);

        // closing resets the sliders; the top question alone answers once
        screen.gameObject.SetActive(false);
        screen.gameObject.SetActive(true);
        screen.EnableTopQuestion("Gold", RankingType.top);
        // After the reset, the single top answer is the default of 50.
        Assert.Equal(new List<float> { 50 }, screen.GetResponses());
    }

    [Fact]
    public void ScaledAnswersAreTheKnobsRanksEachHeldBetweenItsNeighbours()
    {
        var p = Participant.Connected("participant-scaled.json");
        FollowUpScreenController screen = p.Scene.flipChart.followUpScreen;
        screen.gameObject.SetActive(true);
        // Five items give five knobs. The first, middle and last knobs are fixed at 0, 0.5 and 1.
        screen.EnableScaledRanking(Rankings.Of("abcde"));
        EngineLoop.Run(2);

        p.Do("knob 2 0.1");
        p.Do("knob 4 0.6");
        p.Do("knob 3 0.2");  // the first, middle and last knobs are fixed
        // The knob is stopped at 0.45 = 0.5 − 0.05, so minRankingDifference comes out as 0.05
        // here.
        p.Do("knob 2 0.9");  // stops short of the next knob by minRankingDifference

        float[] expected = { 0f, 0.45f, 0.5f, 0.6f, 1f };
        List<float> answers = screen.GetResponses();
        Assert.Equal(expected.Length, answers.Count);
        for (int i = 0; i < expected.Length; i++) { Assert.Equal(expected[i], answers[i], 3); }
        Assert.Contains("| knobs: a 0.00 (fixed) | b 0.45 | c 0.50 (fixed) | d 0.60 | e 1.00 (fixed)", p.Screen);
    }
}
