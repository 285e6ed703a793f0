/*
 * Drives a slider question panel: OnEnable caches the child Slider and the Title and Readout
 * texts, SetTitle fills a template title, and SetReadout and Reset show the slider value as a
 * whole percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FollowUpQuestionController : MonoBehaviour
{
    public string titleText;
    private Slider slider;
    private TMP_Text title;
    private TMP_Text readout;

    private void OnEnable(){
        slider = GetComponentInChildren<Slider>();
        title = transform.Find("Title").GetComponent<TMP_Text>();
        readout = transform.Find("Readout").GetComponent<TMP_Text>();
    }

    public void SetTitle(string item, string baseText, RankingType rankingType, bool isTopChoice){
        this.titleText = baseText;
        // Replaces every [answer] with item; top rankings then get a question ending appended, and
        // scaled ones get [position] replaced by highest or lowest.
        this.title.text = this.titleText.Replace("[answer]",item);
        if(rankingType == RankingType.top){
            this.title.text += " is the correct answer?";
        }
        else if(rankingType == RankingType.scaled){
            this.title.text = this.title.text.Replace("[position]", isTopChoice ? "highest" : "lowest");
        }
    }

    public void SetReadout(float f){
        // The cast truncates toward zero, so 49.9 shows as 49%.
        this.readout.text = ((int)f).ToString() + "%";
    }

    public float GetAnswer(){
        return slider.value;
    }

    public void Reset(){
        if(slider != null){
            this.slider.value = 50;
            SetReadout(slider.value);
        }
    }
}
