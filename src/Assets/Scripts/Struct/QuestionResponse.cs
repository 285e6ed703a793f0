/*
 * Serializable record of one user's answer on a page. It holds the final, initial and
 * previous-round item lists, the items moved, the moves allotted, the server receipt time and the
 * convictions.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestionResponse
{
	public int page;
	public User user;
	public List<string> finalList;
	public List<string> initialList;
	public List<string> previousRoundList;
	public List<string> itemsMoved;
	public int totalMovesAllotted;
    /// <summary>
    /// Neither constructor sets this field or convictions, so they stay 0 and null until assigned
    /// directly.
    /// </summary>
    public long timeReceivedByServer;

    public float[] convictions;

    public QuestionResponse()
	{

	}

	public QuestionResponse(int _page, User _user, List<string> _finalList, List<string> _initialList,
        List<string> _previousRoundList, List<string> _itemsMoved, int _totalMovesAllotted)
	{
		page = _page;
        user = _user;
        finalList = _finalList;
		initialList = _initialList;
        previousRoundList = _previousRoundList;
		itemsMoved = _itemsMoved;
		totalMovesAllotted = _totalMovesAllotted;
	}
}
