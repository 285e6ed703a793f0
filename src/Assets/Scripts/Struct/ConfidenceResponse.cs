/*
 * Serializable record pairing a page number and a user with a list of float responses. The empty
 * constructor leaves every field at its default.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ConfidenceResponse
{
	public int page;
	public User user;
	public List<float> responses;

	public ConfidenceResponse()
	{

	}

	public ConfidenceResponse(int _page, User _user, List<float> _responses)
	{
		page = _page;
		user = _user;
		responses = _responses;
	}
}
