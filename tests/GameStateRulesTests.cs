/*
 * Builds a server-side GameStateInterface with a connected player and a page queue made from the
 * given questions, then checks how pages are laid out, how responses feed each page's rank
 * counters, when rounds open, and the helpers that clip counts and draw rankings. Every test goes
 * through Server, which first starts a host through ServerSessionTests.ConnectedPlayer and only
 * then queues the questions. Response builds each response from the one fixed user, and
 * Rankings.Of turns letter strings into item lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the server's aggregation rests on, on a GameStateInterface the server spawned.</summary>
public class GameStateRulesTests
{
    /// <summary>
    /// The single responder for Response; the probabilistic test adds a second user by hand to get
    /// two distinct responses.
    /// </summary>
    static readonly User user = new User { username = "u1", uniqueID = "1" };

    /// <summary>
    /// A nonempty media string goes into iFrameURL, and the layout test shows that it adds one
    /// page, round -1, before the question's rounds.
    /// </summary>
    static QuestionSettings Q(string items, int rounds, string media = "")
    {
        return new QuestionSettings { text = "Rank " + items, rounds = rounds, objects = Rankings.Of(items), iFrameURL = media };
    }

    /// <summary>
    /// ConnectedPlayer must run first because it starts the host whose GameStateInterface.instance
    /// is read afterwards; the settings passed in are changed in place, with one Question asset
    /// appended per QuestionSettings.
    /// </summary>
    static GameStateInterface Server(SessionSettings settings, params QuestionSettings[] questions)
    {
        ServerSessionTests.ConnectedPlayer();
        foreach (var q in questions)
        {
            var question = ScriptableObject.CreateInstance<Question>();
            question.settings = q;
            settings.questions.Add(question);
        }
        var gameState = GameStateInterface.instance;
        gameState.SetQuestionQueue(new PageQueue(settings));
        return gameState;
    }

    /// <summary>
    /// The shown list is passed both as the initial and as the previous-round list; moved defaults
    /// to no items, and the last argument is the total moves allotted.
    /// </summary>
    static QuestionResponse Response(int page, string final, string shown, string moved = "")
    {
        return new QuestionResponse(page, user, Rankings.Of(final), Rankings.Of(shown), Rankings.Of(shown), Rankings.Of(moved), 1);
    }

    [Fact]
    public void PagesAreLaidOutFromThePageQueueWithTheMediaPageFirst()
    {
        // Traced: Q1 has media and two rounds, giving pages of rounds -1, 0 and 1; Q2 adds one
        // page of round 0, so there are four pages and page 3 holds "de". Page 0 belongs to the
        // three-item question, and its counter of nine entries fits three items by three ranks.
        var gameState = Server(new SessionSettings(), Q("abc", 2, "https://media.example/a"), Q("de", 1));

        Assert.Equal(4, gameState.numPages);
        Assert.Equal(new[] { -1, 0, 1, 0 }, gameState.pageRounds.ToArray());
        Assert.Equal(new[] { 0, 0, 0, 1 }, gameState.pageQuestionIDs.ToArray());
        Assert.Equal(Rankings.Of("de"), gameState.pageRankings[3]);
        Assert.Equal(9, gameState.receivedRankCounter[0].Length);
    }

    [Theory]
    [InlineData(false, 0.8f, 0f)]   // V1: credit only where the item began and ended
    [InlineData(true, 0.4f, 0.2f)]  // V2: credit spread along the item's path
    public void ConvictionOfAMovedItem(bool convictionV2, float atNewRank, float onTheWay)
    {
        // With no media page, page 1 is the question's second round, so a response to it is
        // counted.
        var gameState = Server(new SessionSettings { convictionV2 = convictionV2 }, Q("abcd", 2));

        // Item d goes from rank 3 in the shown "abcd" to rank 0 in "dabc", the only item marked as
        // moved.
        gameState.AddResponse(Response(1, "dabc", "abcd", "d"), null);

        float[] counts = gameState.receivedRankCounter[1];
        // Judging by the two calls, the middle argument is the rank and the last is the item, here
        // d at index 3. V1 puts 0.8 at d's new rank and nothing at rank 2, which d passed; V2 puts
        // 0.4 at the new rank and 0.2 at rank 2. The sum of 4 means each of the four items adds
        // one unit in both versions.
        Assert.Equal(atNewRank, counts[gameState.GetCounterIndexFromRank(1, 0, 3)], 3);
        Assert.Equal(onTheWay, counts[gameState.GetCounterIndexFromRank(1, 2, 3)], 3);
        Assert.Equal(4f, counts.Sum(), 3);
    }

    [Fact]
    public void AddResponseRejectsAPageThatDoesNotExist()
    {
        var gameState = Server(new SessionSettings(), Q("abc", 2));

        // Page 7 is past the last page (1), so nothing may be counted.
        gameState.AddResponse(Response(7, "abc", "abc"), null);

        Assert.Contains(SceneFixture.Log, l => l.StartsWith("AddResponse: response refers to a page that does not exist. Page: 7"));
        Assert.All(gameState.responsesReceivedToPage, n => Assert.Equal(0, n));
        Assert.All(gameState.receivedRankCounter, c => Assert.Equal(0f, c.Sum()));
    }

    [Fact]
    public void RoundsOpenWhenEnoughResponsesAreInAndSpectatorPagesAtOnce()
    {
        // Two responses are needed per round; running frames lets the server open past the media
        // page on its own.
        var gameState = Server(new SessionSettings { responsesPerRound = 2 }, Q("abc", 2, "https://media.example/a"));
        EngineLoop.Run(100);
        Assert.Equal(1, gameState.activePageID);   // the media page needs no responses

        gameState.AddResponse(Response(1, "bac", "abc"), null);
        Assert.Equal(1, gameState.activePageID);
        gameState.AddResponse(Response(1, "cab", "abc"), null);
        Assert.Equal(2, gameState.activePageID);

        // Page 1 is round 1 of the question, a first round, so its responses open the next page
        // but are not counted, while page 2 counts both.
        Assert.Equal(0, gameState.GetNumResponsesToPage(1));   // a first round is a spectator page: no counts
        Assert.Equal(2, gameState.GetNumResponsesToPage(2));
        Assert.Equal(Rankings.Of("abc"), gameState.GetPageRanking(1, user).OrderBy(i => i));
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, false)]  // no feedback: drawn from the clipped frequencies themselves
    [InlineData(true, true)]    // challenge: the best of five draws against the user's last ranking, where there is one
    public void ProbabilisticRankingIsAPermutationOfTheItems(bool feedback, bool challenge)
    {
        // Whatever the settings, each draw must hold every item exactly once, so the assertions
        // sort the drawn ranking and compare it with the items.
        var gameState = Server(new SessionSettings { feedback = feedback, challenge = challenge }, Q("abcde", 2));
        // no response to the question's last round yet: every weight is zero
        Assert.Equal(Rankings.Of("abcde"), gameState.GetPageRanking(1, user).OrderBy(item => item));

        gameState.AddResponse(Response(0, "edcba", "abcde"), null);
        // The second user's response has no previous-round list and no moved items.
        gameState.AddResponse(new QuestionResponse(0, new User { username = "u2" }, Rankings.Of("abced"), Rankings.Of("abcde"), null, new List<string>(), 1), null);

        // Twenty draws, because the ranking is random and one draw could pass by chance.
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal(Rankings.Of("abcde"), gameState.GetPageRanking(1, user).OrderBy(item => item));
        }
    }

    [Fact]
    public void ClippingRemovesWeightsBelowTheClippingShare()
    {
        var gameState = Server(new SessionSettings { clipping = 0.1f }, Q("ab", 1));

        // 0.5 is the only weight under a tenth share, so it becomes 0 and the other three are
        // divided by what remains, 9.5 + 5 + 5 = 19.5. In ClipOutliers each 0.01 end joins its
        // neighbour: 0.49 + 0.01 = 0.5.
        Assert.Equal(new[] { 0f, 9.5f / 19.5f, 5f / 19.5f, 5f / 19.5f }, gameState.ClipCounts(new[] { 0.5f, 9.5f, 5f, 5f }, 2));
        // Outlier clipping folds an item's thin tail into its nearest kept rank.
        Assert.Equal(new[] { 0f, 0.5f, 0.5f, 0f }, gameState.ClipOutliers(new[] { 0.01f, 0.49f, 0.49f, 0.01f }, 0, 2));
    }

    [Fact]
    public void WeightedChoiceNeverTakesAZeroWeight()
    {
        var gameState = Server(new SessionSettings(), Q("ab", 1));

        // Weights 0, 1, 0, 2 over 200 draws should give only indices 1 and 3, and both should
        // appear.
        var chosen = Enumerable.Range(0, 200).Select(_ => gameState.GetRandomWeightedIndex(new[] { 0f, 1f, 0f, 2f }, user, new List<int>())).ToList();

        Assert.Equal(new[] { 1, 3 }, chosen.Distinct().OrderBy(i => i));
    }
}
