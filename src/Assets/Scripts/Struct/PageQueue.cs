/*
 * Expands session settings into a flat queue of pages held as three parallel lists indexed by
 * queue ID. Example: a question with a non-empty iFrameURL and 3 rounds adds pages with rounds -1,
 * 0, 1 and 2, and only the -1 and 0 pages are ready.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class PageQueue : ScriptableObject
{
	public SessionSettings settings;
	public List<Question> questions;
	public List<int> rounds;
	public List<bool> ready;

	public PageQueue(SessionSettings sessionSettings)
	{
		settings = sessionSettings;
		ResetQueue();
		CreateQuestionIterationQueue(sessionSettings);

	}

	private void ResetQueue()
	{
		questions = new List<Question>();
		rounds = new List<int>();
		ready = new List<bool>();
	}

	private void CreateQuestionIterationQueue(SessionSettings settings)
	{
		foreach (var question in settings.questions)
		{
			if (question.settings.iFrameURL != "")
			{
				AddPageToQueue(question, -1, true);
			}
			for (int round = 0; round < question.settings.rounds; round++)
			{
				AddPageToQueue(question, round, round <= 0);
			}
		}
	}

	private void AddPageToQueue(Question q, int round, bool r)
	{
		questions.Add(q);
		rounds.Add(round);
		ready.Add(r);
	}

	/// <summary>
	/// queueID must lie within the queue, since all three lists are indexed directly.
	/// </summary>
	public (Question, int, bool) GetPageFromQueue(int queueID)
	{
		return (questions[queueID], rounds[queueID], ready[queueID]);
	}


}

[System.Serializable]
public class QuestionSettings
{
	public string text;
	public int rounds;
	public List<string> objects;
	public bool showPoints;
	public RankingType rankingType;
	public int timeLimit = 90;
	public string iFrameURL = "";
}

public enum RankingType
{
	top,
	scaled
}
