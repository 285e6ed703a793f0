/*
 * Serializable wrapper around a list of question responses. The list is created empty, so callers
 * can add to it without a null check.
 */
using UnityEngine;

[System.Serializable]
public class ResponseStruct
{
	public System.Collections.Generic.List<QuestionResponse> responses;

	public ResponseStruct()
	{
		responses = new System.Collections.Generic.List<QuestionResponse>();
	}
}
