using UnityEngine;
using TMPro;

// One page of the session in the moderator's list.
public class QuestionDetailViewController : MonoBehaviour
{
    public TMP_Text questionText;
    public TMP_Text detailText;
    public TMP_Text statusText;

    public void SetQuestionDetails(string text, int questionNumber, int roundNumber, int pageNumber, int responses, bool isOpen, QuestionSettings settings)
    {
        questionText.text = string.Format("Q{0}: {1}", questionNumber, text);

        // roundNumber is 1-indexed; the media window page has round 0
        string round = roundNumber <= 0 ? "Media Window" : "Round " + roundNumber.ToString();
        detailText.text = string.Format("Page {0} | {1} | {2} items | {3} responses",
            pageNumber, round, settings.objects.Count, responses);

        statusText.text = isOpen ? "Open" : "Closed";
    }
}
