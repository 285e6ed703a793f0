/*
 * Serializable session configuration: questions, responses per round, follow-up question kind and
 * text, aggregation mechanism with its tuning values, and whether to capture IP. The two enums
 * list the follow-up and aggregation choices.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu()]
public class SessionSettings
{
	[Header("Session Settings")]
	public List<Question> questions = new List<Question>();
	public int responsesPerRound = 3;
	public bool asnychronous;
	public FollowUpQuestionType followUpQuestion;
	public string followUpText;
	public AggregationMechanism aggregationMechanism;
	[Header("Aggregation Settings")]
	public int hyperswarmSize = 3;
	public int bootstrappingSamples = 5;
	public float clipping = .1f;
	public bool feedback = true;
	public bool convictionV2 = true;
	public bool challenge = true;
	public bool outlierClipping = true;
	[Header("Information Capture Settings")]
	public bool captureIP = true;
}

public enum FollowUpQuestionType
{
	none,
	top,
	topBot,
	scaledRanking
}

public enum AggregationMechanism
{
	probabilistic,
	hyperswarm,
	bootstrapping
}
