/*
 * Activates and initialises the database on Start, then uploads the session settings once on the
 * next Update after uploadNextFrame is set.
 */
using UnityEngine;

public class QuestionUploader : MonoBehaviour
{
	public DatabaseAccessor database;
	public SessionSettings questionSet;
	public bool uploadNextFrame;

	private void Start()
	{
		EnableDatabase();
	}

	private void EnableDatabase()
	{
        database.gameObject.SetActive(true);
		database.Init();
	}

	private void Update()
	{
		if (uploadNextFrame)
		{
			// Cleared before the upload so each request sends the set once, not every frame.
			uploadNextFrame = false;

			database.UploadQuestionSet(questionSet);
		}
	}
}
