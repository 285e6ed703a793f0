/*
 * Writes values with Mirror's NetworkWriter through the Writer<T> table and reads them back
 * through Reader<T>, checking that ranking messages, confidence messages and session settings keep
 * every field, nulls included.
 */
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using Xunit;

/// <summary>Messages and settings go through NetworkWriter/NetworkReader with GeneratedNetworkCode's tables.</summary>
public class MessageRoundTripTests
{
    /// <summary>
    /// Initialize runs on every round trip, so neither test depends on another having run first.
    /// </summary>
    static T RoundTrip<T>(T value)
    {
        EngineLoop.Initialize();
        var writer = new NetworkWriter();
        Writer<T>.write(writer, value);
        return Reader<T>.read(new NetworkReader(writer.ToArray()));
    }

    [Fact]
    public void RankingAndConfidenceMessagesRoundTrip()
    {
        var user = new User { username = "ann", uniqueID = "42", loginTime = 7, urlParams = "a=1", logs = new List<string> { "x" } };
        // timeReceivedByServer is set outside the constructor and the previous-round list is null;
        // both must survive the trip.
        var sent = new QuestionResponse(3, user, Rankings.Of("cab"), Rankings.Of("abc"), null, Rankings.Of("c"), 2) { timeReceivedByServer = 99 };

        var ranking = RoundTrip(new Messager.RankingMessage { qResponse = sent }).qResponse;
        Assert.Equal(3, ranking.page);
        Assert.Equal(Rankings.Of("cab"), ranking.finalList);
        Assert.Equal(Rankings.Of("abc"), ranking.initialList);
        // A null list must come back as null, not as an empty list.
        Assert.Null(ranking.previousRoundList);
        Assert.Equal(Rankings.Of("c"), ranking.itemsMoved);
        Assert.Equal((2, 99L), (ranking.totalMovesAllotted, ranking.timeReceivedByServer));
        Assert.Equal(("ann", "42", 7L, "a=1", "x"), (ranking.user.username, ranking.user.uniqueID, ranking.user.loginTime, ranking.user.urlParams, ranking.user.logs[0]));

        var confidence = RoundTrip(new Messager.ConfidenceMessage { confidence = new List<float> { 12.5f }, user = user, round = 4 });
        Assert.Equal((12.5f, "ann", 4), (confidence.confidence[0], confidence.user.username, confidence.round));
        // Unset confidence must also read back as null.
        Assert.Null(RoundTrip(new Messager.ConfidenceMessage { user = user }).confidence);
    }

    [Fact]
    public void SessionSettingsRoundTrip()
    {
        var question = ScriptableObject.CreateInstance<Question>();
        question.settings = new QuestionSettings { text = "Rank", rounds = 2, objects = Rankings.Of("ab"), rankingType = RankingType.scaled, iFrameURL = "m" };
        // The settings mix enums, a float, bools, an int and a nested Question asset with its own
        // settings, so each kind of field is written and read.
        var sent = new SessionSettings { questions = new List<Question> { question }, followUpQuestion = FollowUpQuestionType.topBot, aggregationMechanism = AggregationMechanism.bootstrapping, clipping = 0.25f, challenge = false, responsesPerRound = 5, asnychronous = true };

        var got = RoundTrip(sent);

        Assert.Equal((FollowUpQuestionType.topBot, AggregationMechanism.bootstrapping, 0.25f, false, 5, true),
            (got.followUpQuestion, got.aggregationMechanism, got.clipping, got.challenge, got.responsesPerRound, got.asnychronous));
        var q = got.questions[0].settings;
        Assert.Equal(("Rank", 2, RankingType.scaled, "m"), (q.text, q.rounds, q.rankingType, q.iFrameURL));
        Assert.Equal(Rankings.Of("ab"), q.objects);
    }
}
