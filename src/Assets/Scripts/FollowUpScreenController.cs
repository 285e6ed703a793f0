/*
 * Runs the follow-up area under the flip chart. On enable it stores the starting sizes and the
 * follow-up text from the parent's session settings. The Enable methods show question or
 * scaled-ranking controllers and lock list dragging. GetResponses reads answers from whichever of
 * these are active. Disabling resets and hides all three.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class FollowUpScreenController : MonoBehaviour
{
    public FollowUpQuestionController topQuestion;
    public FollowUpQuestionController botQuestion;
    public ScaledRankingController scaledRanking;
    public RectTransform questionContainer;
    public RectTransform flipchartView;
    public RectTransform initialFlipChartView;
    private Vector2 initialFlipChartSize;
    private Vector2 initialQuestionSize;
    public ReorderableList reorderableList;
    private string followUpText;

    private void OnEnable(){
        this.initialFlipChartView = this.flipchartView;
        // Sizes are captured again each time the screen is enabled, which gives ResetView the
        // layout to restore after SetSmallView.
        this.initialFlipChartSize = this.flipchartView.sizeDelta;
        this.initialQuestionSize = this.questionContainer.sizeDelta;
        followUpText = transform.parent.GetComponent<FlipChartController>().gameState.sessionSettings.followUpText;
    }

    private void OnDisable(){
        Reset();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// OnDisable calls this, so each reopening starts with every follow-up hidden and cleared. It
    /// does not restore sizes or dragging; ResetView does that.
    /// </summary>
    public void Reset(){
        topQuestion.Reset();
        topQuestion.gameObject.SetActive(false);
        botQuestion.Reset();
        botQuestion.gameObject.SetActive(false);
        scaledRanking.Reset();
        scaledRanking.gameObject.SetActive(false);
    }


    /// <summary>
    /// With both anchors on the top edge, the rect stretches across the width while its height
    /// stays absolute.
    /// </summary>
    void SetTopStretchAnchor(RectTransform rt){
        rt.anchorMin = new Vector2(0, 1);
        rt.anchorMax = new Vector2(1, 1);
    }

    void SetFullStretchAnchor(RectTransform rt){
        rt.anchorMin = new Vector2(0, 0);
        rt.anchorMax = new Vector2(1, 1);
    }

    public void ResetView(){
        this.flipchartView.sizeDelta = this.initialFlipChartSize;
        this.questionContainer.sizeDelta = this.initialQuestionSize;
        reorderableList.IsDraggable = true;
    }

    public void SetSmallView(){
        this.flipchartView.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 655);
        this.questionContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 145);
        // Locking dragging keeps the ranking from changing while the follow-up is answered.
        reorderableList.IsDraggable = false;
    }

    /// <summary>
    /// Being empty, the top-and-bottom case keeps the current sizes and leaves dragging enabled.
    /// </summary>
    public void SetMediumView(){
    }

    public void EnableQuestion(FollowUpQuestionController question, string topAnswer, RankingType rankingType, bool isTopChoice=true){
        question.gameObject.SetActive(true);
        question.SetTitle(topAnswer, followUpText, rankingType, isTopChoice);
    }

    public void EnableTopQuestion(string topAnswer, RankingType rankingType){
        SetSmallView();
        EnableQuestion(topQuestion, topAnswer, rankingType);
    }

    public void EnableTopAndBotQuestion(string topAnswer, string botAnswer, RankingType rankingType){
        SetMediumView();
        EnableQuestion(topQuestion, topAnswer, rankingType, true);
        EnableQuestion(botQuestion, botAnswer, rankingType, false);
    }

    public void EnableScaledRanking(List<string> elements){
        this.scaledRanking.gameObject.SetActive(true);
        this.scaledRanking.Init(elements);
        reorderableList.IsDraggable = false;
    }

    /// <summary>
    /// Question answers come first, then scaled-ranking values, each in hierarchy order. For
    /// example, active top and bottom questions plus a three-element scaled ranking give five
    /// floats. Components that are inactive or disabled are skipped.
    /// </summary>
    public List<float> GetResponses(){
        List<float> responses = new List<float>();
        foreach (FollowUpQuestionController question in GetComponentsInChildren<FollowUpQuestionController>()){
            if(question.isActiveAndEnabled){
                responses.Add(question.GetAnswer());
            }
            
        }

        foreach (ScaledRankingController ranking in GetComponentsInChildren<ScaledRankingController>()){
            if(ranking.isActiveAndEnabled){
                foreach(float rank in ranking.GetAnswers()){
                    responses.Add(rank);
                }
            }
        }

        return responses;
    }
}
