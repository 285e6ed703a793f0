/*
 * Writes a round label into either the front or the back text field. GetText maps a 0-indexed
 * round ID to a 1-based "Round N" label, and maps -1 to "Media Window".
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RoundCounterController : MonoBehaviour
{

	public TMP_Text frontText;
	public TMP_Text backText;

	public void Init()
	{
	}

	public void SetBackText(int roundID)
    {
		backText.text = GetText(roundID);
    }

	public void SetFrontText(int roundID)
    {
		frontText.text = GetText(roundID);
    }

	/// <summary>
	/// roundID is 0-indexed
	/// </summary>
	/// <param name="roundID"></param>
	/// <returns></returns>
	private string GetText(int roundID)
	{
		// Only -1 is treated specially. Other negatives fall through, so 2 gives "Round 3" and -2
		// gives "Round -1".
		if (roundID == -1)
        {
			return "Media Window";
        }
		return "Round " + (roundID + 1).ToString();
	}
}
