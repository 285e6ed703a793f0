/*
 * Shows or hides eight UI buttons from paired bool flags, which Update reapplies every frame. Each
 * Enable method except EnableControlButtons first hides every button and clears every flag through
 * DisableAllButtons, then shows and flags one button, so only that button is visible afterwards.
 * Setting resetAll clears all flags on the next UpdateButtonsEnabled call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour
{
    /// <summary>
    /// When true, the next UpdateButtonsEnabled clears every flag, which hides all eight buttons,
    /// and then clears itself so the reset happens once.
    /// </summary>
    public bool resetAll;

    /// <summary>
    /// Each Button is paired with the bool after it, and the bool decides visibility, because
    /// Update reapplies it every frame.
    /// </summary>
    public Button undoButton;
    public bool undoEnabled;
    public Button submitRankingButton;
    public bool submitRankingEnabled;

    public Button showAnimationButton;
    public bool showAnimationEnabled;
    public Button getStartedButton;
    public bool getStartedEnabled;
    public Button seeGroupButton;
    public bool seeGroupEnabled;
    public Button beginButton;
    public bool beginEnabled;
    public Button submitButton;
    public bool submitEnabled;

    public Button continueButton;
    public bool continueEnabled;

    /// <summary>
    /// Running every frame means a button activated directly without setting its flag is hidden
    /// again on the next frame.
    /// </summary>
    void Update(){
        UpdateButtonsEnabled();
    }

    public void UpdateButtonsEnabled(){
        if(resetAll){
            undoEnabled = false;
            submitRankingEnabled = false;
            showAnimationEnabled = false;
            getStartedEnabled = false;
            seeGroupEnabled = false;
            beginEnabled = false;
            submitEnabled = false;
            resetAll = false;
            continueEnabled = false;
        }

        undoButton.gameObject.SetActive(undoEnabled);
        submitRankingButton.gameObject.SetActive(submitRankingEnabled);
        showAnimationButton.gameObject.SetActive(showAnimationEnabled);
        getStartedButton.gameObject.SetActive(getStartedEnabled);
        seeGroupButton.gameObject.SetActive(seeGroupEnabled);
        beginButton.gameObject.SetActive(beginEnabled);
        submitButton.gameObject.SetActive(submitEnabled);
        continueButton.gameObject.SetActive(continueEnabled);
    }

    /// <summary>
    /// Sets both the active state and the flag, since hiding alone would be undone by the next
    /// Update; interactable is left as it was.
    /// </summary>
    public void DisableAllButtons(){
        undoButton.gameObject.SetActive(false);
        submitRankingButton.gameObject.SetActive(false);
        getStartedButton.gameObject.SetActive(false);
        seeGroupButton.gameObject.SetActive(false);
        beginButton.gameObject.SetActive(false);
        submitButton.gameObject.SetActive(false);
        showAnimationButton.gameObject.SetActive(false);
        continueButton.gameObject.SetActive(false);
        undoEnabled = false;
        submitRankingEnabled = false;
        showAnimationEnabled = false;
        getStartedEnabled = false;
        seeGroupEnabled = false; 
        beginEnabled = false;
        submitEnabled = false;
        continueEnabled = false;
    }

    /// <summary>
    /// The interactable argument lets a caller show the button but keep it unclickable; it defaults
    /// to clickable.
    /// </summary>
    public void EnableGetStartedButton(bool interactable=true){
        DisableAllButtons();
        getStartedButton.gameObject.SetActive(true);
        getStartedButton.interactable = interactable;
        getStartedEnabled = true;
    }

    public void EnableBeginButton(){
        DisableAllButtons();
        beginButton.gameObject.SetActive(true);
        // The button is shown but unclickable until interactable is set to true.
        beginButton.interactable = false;
        beginEnabled = true;
    }

    public void EnableSeeGroupButton(){
        DisableAllButtons();
        seeGroupButton.gameObject.SetActive(true);
        seeGroupEnabled = true;
    }

    public void EnableControlButtons(){
        // Only makes the undo button unclickable; its visibility and its flag are not touched.
        undoButton.interactable = false;
    }

    public void EnableSubmitButton(){
        DisableAllButtons();
        // Interactable is not set here, so the submit button keeps whatever interactable value it
        // last had.
        submitButton.gameObject.SetActive(true);
        submitEnabled = true;
    }

    public void EnableShowAnimationButton(){
        DisableAllButtons();
        showAnimationButton.gameObject.SetActive(true);
        showAnimationButton.interactable = false;
        showAnimationEnabled = true;
    }
}
