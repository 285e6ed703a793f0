/*
 * Creatable ScriptableObject asset holding a question's settings, its collected responses and a
 * nested list of string round rankings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu()]
public class Question : ScriptableObject
{
	public QuestionSettings settings;
	public List<QuestionResponse> responses = new List<QuestionResponse>();
	public List<List<string>> roundRankings = new List<List<string>>();
}
