using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using TMPro;
using System;

/// <summary>
/// Drives one player's flip chart: it loads each page, takes the submitted ranking, logs it through
/// the player, and moves on to the next page, the wait screen or the end panel. currentPage stays
/// -1 until the first page loads.
/// </summary>
public class FlipChartController : MonoBehaviour
{
    [Header("Object References")]
    public Question currentQuestion;
    List<string> userResponsesToLastRound;
    List<string> newPageOrder;
    int newPageOrderPage = -1;
    [SerializeField]
    private int currentPage = -1;

    /// <summary>
    /// Indexed by question ID, not page. Each entry holds this player's last submitted ranking for
    /// that question. IDs that have not been answered yet hold empty lists.
    /// </summary>
    List<List<string>> lastResponsesToQuestions = new List<List<string>>();



    [Header("In Game References")]
    public static FlipChartController instance;
    RoundCounterController counterController;
    InstructionController instructionController;
    public GameStateInterface gameState;
    public DatabaseAccessor database;
    public Player player;
    public Color background;
    int flipsAvailable;
    public bool ready;
    


    [Header("Preset References")]
    public bool useFlipsByDefault;
    public List<string> exampleQuestionDesiredOrder;
    public QuestionSettings exampleQuestion;
    public ListController listController;
    public CounterController arrowCounter;
    public TimerController timer;
    public TMP_Text questionFrontText;
    public TMP_Text questionBackText;
    public GameObject endPanel;
    public WaitScreenController waitScreen;
    public Transform scrollViewTransform;
    public ButtonController buttonController;
    public NewRoundScreenController newRoundScreen;
    public GroupCursorController groupCursor;
    public GameObject disableUIScreen;
    public FollowUpScreenController followUpScreen;
    Animator animator;
    public AudioClip flipSound;
    AudioSource audioSource;
    public GlassPaneController glassPane;
    public ProgressBarController progressBar;
    public IFrameController iFrameController;

    public RectTransform confirmationPrompt;



    public void Start()
    {
        instance = this;
    }
    public void Init()
    {
        counterController = GetComponentInChildren<RoundCounterController>();
        counterController.Init();
        instructionController = GetComponentInChildren<InstructionController>();
        instructionController.Init();
        // Looks the object up by its instantiated name. GameObject.Find returns null when no
        // active object has that name, so GetComponent then throws.
        gameState = GameObject.Find("GameStateInterface(Clone)").GetComponent<GameStateInterface>();
        animator = GetComponent<Animator>();
        waitScreen.gameObject.SetActive(false);
        audioSource = GameObject.Find("Audio Source").GetComponent<AudioSource>();
        confirmationPrompt.gameObject.SetActive(false);
        ready = true;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Checked every frame; once the countdown runs out the ranking is submitted without any
        // user action.
        if (timer.IsFinished()){
            timer.Stop();
            SubmitRanking();
            
            //is called when the timer == 0
            //auto submits 
        }
        
    }
    

    

    public void SetupPlayerReference(Player p)
    {
        player = p;
    }

    

    public async void LoadStart()
    {
        //final loads
        //load in objects
        listController.Init(exampleQuestion.objects, false, useFlipsByDefault);
        arrowCounter.Init(exampleQuestion.objects.Count, false);

        //set start state (used only for reset loads)
        currentPage = -1;
        timer.Init(1, true);
        //set instructions
        SetInstructionView();

        //transition into game
        scrollViewTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -500);
        questionFrontText.text = exampleQuestion.text;
        counterController.backText.text = "Example Question";
        counterController.frontText.text = "Example Question";

        instructionController.SetOverviewInstructions();
        buttonController.DisableAllButtons();
        scrollViewTransform.GetComponent<ScrollRect>().enabled = false;
    }


    public void ShowExampleReorder()
    {
        groupCursor.SetMode(GroupCursorMode.cursor);
        groupCursor.DemonstrateReorder(listController.GetListElements(), exampleQuestion.objects, exampleQuestionDesiredOrder, buttonController.beginButton, animator);
        instructionController.SetOverviewInstructions2();
        animator.SetTrigger("Animate");
        //transition to animation subpage
    }

    

    public async void LoadQuestion(int pageID)
    {
        //should be set by the destination function
        animator.SetTrigger("Begin");
        scrollViewTransform.GetComponent<ScrollRect>().enabled = true;
        //load into new combination // both are new (probably not randomized if it's the start of game)
        //load into a rerun of a previous page
        listController.Init(gameState.pageRankings[pageID], gameState.showPoints, false);
        //set object references
        arrowCounter.Init(gameState.GetDefaultPageFlips(pageID), false);

        // One below pageID, because the shared page loaders read currentPage + 1.
        currentPage = pageID - 1;
        newPageOrder = GetPageOrder(currentPage + 1);
        LoadNextPage(currentPage + 1);
    }

    

    
    /// <summary>
    /// Builds each output slot from the first min(maxMovement, remaining) items still unused, so an
    /// item moves at most maxMovement - 1 places toward the front. Example: [A,B,C] with
    /// maxMovement 2 can give [B,A,C] or [A,C,B], but never [C,A,B]. maxMovement 1 keeps the order,
    /// and maxMovement &gt;= Count gives a full shuffle. The input list is left as it is.
    /// </summary>
    public List<string> RandomizeOrder(List<string> elementOrder, int maxMovement)
    {
        List<string> shuffledList = new List<string>();
        List<string> remainingList = new List<string>(elementOrder);
        int numElements = remainingList.Count; 
        for (int i = 0; i < numElements; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, Mathf.Min(maxMovement,numElements-i));
            shuffledList.Add(remainingList[randomIndex]);
            remainingList.RemoveAt(randomIndex);
        }
        return shuffledList;
    }


    public void FinishQuestion(){
        Debug.Log("Ranking Logged.");
        // pageRounds below is read at currentPage + 1 only after IsFinished is false. Pages with
        // rounds 0 or -1 load at once from a local shuffle. A round page instead needs the group's
        // order, so the player waits.
        if (gameState.IsFinished(currentPage)){
            //game end
            LoadEndScreen();
            Debug.Log("End screen");

        }

        else if (gameState.pageRounds[currentPage + 1] <= 0)
        {
            //game is not finished but the next page is not a round
            newPageOrder = GetPageOrder(currentPage + 1);
            LoadNextPage(currentPage + 1);
            Debug.Log("Next screen");
        }

        else 
        {
            //game is not finished and next page is a round
            EnterWaitScreen();
            Debug.Log("Entering wait screen");
        }
    }

    public async void SubmitConfidencePage(){
        Debug.Log("Submitted Confidence");
        List<float> confidences = followUpScreen.GetResponses();
        ConfidenceResponse cr = new ConfidenceResponse(currentPage, player.user, confidences);
        player.LogConfidenceMessage(cr);
        animator.SetTrigger("Submit Confidence");
        // Runs before the follow-up screen is hidden. FinishQuestion may deactivate this object
        // through LoadEndScreen, but followUpScreen is a separate object.
        FinishQuestion();
        followUpScreen.gameObject.SetActive(false);
    }

    //done to ensure that no data is set anywhere or logged incorrectly
    public List<string> SanitizeRanking(List<string> ranking, int page)
    {
        List<string> r = new List<string>();
        List<string> acceptableOptions = gameState.pageSettings[page].objects;

        for (int i = 0; i < ranking.Count; i++)
        {
            if (!r.Contains(ranking[i]) && acceptableOptions.Contains(ranking[i]))
            {
                r.Add(ranking[i]);
            }
            else
            {
                Debug.LogWarning(String.Format("SANITIZATION: Did not add an item from the submitted list to the sanitized list: {0}. Was it in the sanitized list already? {1}. Was it not in the Server-set objects list? {2}", ranking[i], !r.Contains(ranking[i]), acceptableOptions.Contains(ranking[i])));
                Debug.Log(String.Format("SANITIZATION: Did not add an item from the submitted list to the sanitized list: {0}. Was it in the sanitized list already? {1}. Was it not in the Server-set objects list? {2}", ranking[i], !r.Contains(ranking[i]), acceptableOptions.Contains(ranking[i])));
            }
        }

        if (r.Count != acceptableOptions.Count)
        {
            for (int i = 0; i < acceptableOptions.Count; i++){
                
                if (!r.Contains(acceptableOptions[i])){
                    r.Add(acceptableOptions[i]);
                    Debug.LogWarning("SANITIZATION: Added an item that wasn't there before! " + acceptableOptions[i]);
                    Debug.Log("SANITIZATION: Added an item that wasn't there before! " + acceptableOptions[i]);
                }
            }
        }

        return r;
    }
    private void DisplayConfirmPrompt()
    {
        confirmationPrompt.gameObject.SetActive(true);
    }

    public void HideConfirmPrompt()
    {
        confirmationPrompt.gameObject.SetActive(false);
    }

    public void MaybeSubmitRanking()
    {
        // Asks for confirmation only while time remains and the move history has under two
        // entries. Entry 0 is sent as the first history item in SubmitRanking, so this means no
        // move beyond it.
        if (!timer.IsFinished() && listController.moveHistory.GetMoveHistory().Count < 2)
        {
            //submit ranking with prompt?
            DisplayConfirmPrompt();
            
        }
        else
        {
            //submit ranking without an extra prompt
            SubmitRanking();
        }
    }
    public void SubmitRanking()
    {
        // The prompt's own button also calls this method, so the prompt is hidden first.
        HideConfirmPrompt();
        //sets several globals
        timer.Stop();



        //this function can be called with a button. if you do that while your mouse is over a tile
        //on this popover, it doesn't deselect. Later on, when you try to do a move you'll be dragging around
        //a tile that's attached to your mouse but also moves with your mouse without holding down mouse 1.
        foreach(ReorderableListElement element in transform.GetComponentsInChildren<ReorderableListElement>()){
            element.MaybeCancelDrag();
        }
        listController.LogMoveNextFrame();
        List<string> userRanking = listController.moveHistory.GetCurrentMove();
        // Sanitized before anything is stored, so userRanking[0] and the last item below exist
        // whenever the page has objects.
        userRanking = SanitizeRanking(userRanking, currentPage);
        //clean all dropped responses to current list we'll be logging
        
        //backup data structure for response history
        while (lastResponsesToQuestions.Count <= gameState.pageQuestionIDs[currentPage]) { lastResponsesToQuestions.Add(new List<string>()); }
        Debug.Log(String.Format("Submitting User Ranking: {0}, {1}, {2}", player.user.username, lastResponsesToQuestions.Count, gameState.pageQuestionIDs[currentPage]));



        //the lastPage responses
        List<string> lastResponse = lastResponsesToQuestions[gameState.pageQuestionIDs[currentPage]];
        //prev responses need to be logged with the original responses up top
        lastResponsesToQuestions[gameState.pageQuestionIDs[currentPage]] = userRanking;



        QuestionResponse qr = new QuestionResponse(
            currentPage, 
            player.user,
            userRanking,
            listController.moveHistory.GetMoveHistory()[0],
            lastResponse, 
            listController.GetMovedItems(),
            flipsAvailable);

        player.LogRankingMessage(qr);
        // Set before the trigger so the transition it fires sees the follow-up type.
        animator.SetInteger("Follow Up Question Type", (int)gameState.sessionSettings.followUpQuestion);
        animator.SetTrigger("Submit Ranking");


        //automatically move on to the next page if there is no followup question
        if (gameState.sessionSettings.followUpQuestion == FollowUpQuestionType.none)
        {
            animator.SetBool("Show Confidence Question", false);
            FinishQuestion();
            return; 
        }
        
        else if (gameState.sessionSettings.followUpQuestion == FollowUpQuestionType.top && gameState.pageRounds[currentPage] == 0)
        {
            //if it's a default page, no need to set confidence
            animator.SetBool("Show Confidence Question", false);
            FinishQuestion();
            return; 
        }
        
        else
        {
            animator.SetBool("Show Confidence Question", true);
            followUpScreen.gameObject.SetActive(true);
            Debug.Log("Played Reset");
            if (gameState.sessionSettings.followUpQuestion == FollowUpQuestionType.top)
            {
                followUpScreen.EnableTopQuestion(userRanking[0], gameState.pageSettings[currentPage].rankingType);
            }
            else if (gameState.sessionSettings.followUpQuestion == FollowUpQuestionType.topBot)
            {
                followUpScreen.EnableTopAndBotQuestion(userRanking[0], userRanking[userRanking.Count - 1], gameState.pageSettings[currentPage].rankingType);
            }
            else if (gameState.sessionSettings.followUpQuestion == FollowUpQuestionType.scaledRanking)
                followUpScreen.EnableScaledRanking(userRanking);
            return;
        }
    }

    private bool NextPageReady()
    {
        return gameState.activePageID > currentPage;
    }

    private void EnterWaitScreen()
    {
        //wait until front is finished to enter wait screen
        animator.SetBool("Waiting For Responses", true);
        timer.Stop();
        waitScreen.SetActive(true, gameState);
        // Remaining count shown, e.g. minimum 5 with 3 received shows 2.
        int numResponsesToCurrentPage = gameState.GetNumResponsesToPage(gameState.activePageID + 1); 
        waitScreen.UpdateWaitScreenText(gameState.minResponsesToNextRound - numResponsesToCurrentPage, gameState.minResponsesToNextRound); 
        // The order for the next page arrived while the player was still ranking. It is replayed
        // now that the wait screen is up.
        if (newPageOrderPage == currentPage + 1) { SetNewPageOrder(newPageOrder, newPageOrderPage); }
    }

    private void LoadEndScreen()
    {
        endPanel.SetActive(true);
        gameObject.SetActive(false);
    }
    

    private System.Collections.IEnumerator AwaitSeconds(float time)
    {
        yield return new WaitForSeconds(time);
    }

    //set text componontes on the current page
    public void SetQuestionText()
    {
        if (currentPage >= 0)
        {
            // Question IDs are 0-based but shown 1-based: ID 2 shows as "Q3: ...".
            questionFrontText.text = string.Format("Q{0}: {1}", gameState.pageQuestionIDs[currentPage] + 1, gameState.pageSettings[currentPage].text);
        }
    }
    public void SetRoundText()
    {
        if (currentPage >= 0)
        {
            counterController.SetFrontText(gameState.pageRounds[currentPage]);
        }

        // The back text changes only when the round differs from the previous page's.
        if (currentPage > 0)
        {
            if (gameState.pageRounds[currentPage - 1] != gameState.pageRounds[currentPage])
            {
                counterController.SetBackText(gameState.pageRounds[currentPage - 1]);
            }
        }
        
    }

    //to set page variables that were not yet set
    private void UpdatePageVariables()
    {
        //replace last round with correct data
        if (gameState.pageRounds[currentPage] > 0)
        {
            // This index exists only once SubmitRanking has run for a page with this question ID.
            // A round page therefore needs an earlier submitted page of the same question.
            userResponsesToLastRound = lastResponsesToQuestions[gameState.pageQuestionIDs[currentPage]];

        }
        flipsAvailable = gameState.GetDefaultPageFlips(currentPage);
    }
        


    //to show transition animations
    private void SetAnimatorVariables(int page)
    {
        //set the condition variables
        animator.SetInteger("Round ID", gameState.pageRounds[page]);
        
        //if there is a previous page, set needed variables
        if (page > 0)
        {
            // Guarded by page > 0 because it reads page - 1.
            animator.SetBool("Next Question Is Same", gameState.pageQuestionIDs[page] == gameState.pageQuestionIDs[page -1]);
        }   
    }
    private void SetPageContext()
    {
        if (currentPage > 0)
        {
            //if the next round is the same as the currentround,
            //start off with the front showing.
            if (gameState.pageRounds[currentPage] != gameState.pageRounds[currentPage - 1])
            {
                animator.SetTrigger("Show New Round");
            }
        }
        else 
        {
            //set progress bar length
            progressBar.Init(gameState.pageSettings.Count);
            //if we're starting at a non 0th round, by default the front text shown is the 0th round.
            questionFrontText.text = string.Format("Q{0}: {1}", gameState.pageQuestionIDs[currentPage] + 1, gameState.pageSettings[currentPage].text);
            counterController.SetFrontText(gameState.pageRounds[currentPage]);
        }
        progressBar.UpdateProgress(currentPage);

        



        //resize timer
        SetInstructionsPage1();
        timer.Init(gameState.maxTime, true);
        timer.UpdateDisplay();

        waitScreen.gameObject.SetActive(false);
    }

    private void SetFlipChartContext()
    {
        arrowCounter.Init(gameState.GetDefaultPageFlips(currentPage), false);
        // Round pages start from the player's own last answer and animate toward the group order
        // later. Other pages start from newPageOrder.
        if (gameState.pageRounds[currentPage] > 0)
        {
            listController.LoadNewList(userResponsesToLastRound, gameState.showPoints);
        }
        else
        {
            listController.LoadNewList(newPageOrder, gameState.showPoints);
        }
    }

    //invoked when a response is received from the server.
    void CheckReceivedOrder(List<string> newOrder, int page)
    {
        //if the response we're getting isn't for the next page after the current,
        //there are clearly issues. This can only escape when we're in the first page. 
        if (currentPage +1 != page && gameState.pageRounds[page] > 0)
        {
            Debug.LogError(String.Format("Doesn't seem we received the right data. Next page = {0}, while data received is for: {1}", 
                currentPage + 1, 
                page));
        }
        //since pages before the next page need response, all things received for this page are given page
        foreach (string s in newOrder)
        {
            if (!gameState.pageSettings[page].objects.Contains(s)){
                Debug.LogError(String.Format("Object not found in list of objects for page {0}: {1}, {2}", page,
                s, 
                gameState.pageSettings[page].objects));
            }
        }
    }

    public void SetNewPageOrder(List<string> newOrder, int page)
    {
        CheckReceivedOrder(newOrder, page);
        newPageOrder = newOrder;
        newPageOrderPage = page;
        SetAnimatorVariables(page);
        
        animator.SetBool("Waiting For Responses", false);
        
        // Loads at once only for a round page while the player is already waiting. Otherwise
        // EnterWaitScreen replays the stored order later.
        if (gameState.pageRounds[page] > 0 && waitScreen.gameObject.activeSelf)
        {
            LoadNextPage(page);
        }
    }

    void LoadNextPage(int page)
    {
        // Set first because every step below reads currentPage. UpdatePageVariables must run
        // before SetPageContext and SetFlipChartContext, which use its values.
        currentPage = page;
        //this ensures that the movecapping goes away for a while after the question changes.
        listController.SetNoFlipFrames(5);
        SetAnimatorVariables(currentPage);
        UpdatePageVariables();
        SetPageContext();
        SetFlipChartContext();
        UpdateListControllerLabels();



        SetupIframe();
    }

    //invoked after loading a next page
    private void SetupIframe()
    {
        IFrameSettings settings;
        // Only iFrame pages (round -1) that carry a URL show the frame. Every other page turns it
        // off.
        if (gameState.pageRounds[currentPage] == -1 && gameState.pageSettings[currentPage].iFrameURL != "") {
            settings = new IFrameSettings(gameState.pageSettings[currentPage].iFrameURL, true);
        }
        else
        {
            settings = new IFrameSettings("", false);
        }

        iFrameController.SetIFrameSettings(settings);
    }

    private async void UpdateListControllerLabels()
    {
        await AwaitSeconds(0.001f);
        // Reapplied after the delay so the five no-flip frames count from the label update, not
        // from LoadNextPage.
        listController.SetNoFlipFrames(5);
        listController.UpdateLabels();
    }

    public void AnimateRoundTransition()
    {
        //Used after Load to move into the round transition animation.
        //step 1: ListController turned off with the "existing" order hidden.
        //        make a second ListController with the "user's previous responses" order but 0 alpha + colored frames??
        //step 2: act as an overlay out of the 
        if (gameState.pageRounds[currentPage] == 0)
        {
            //some pages shouldn't be animated like this, such as the 0th pages or when the user is waiting for responses
            return;
        }

        timer.Pause(true);
        scrollViewTransform.GetComponent<ScrollRect>().enabled = false;
        listController.enforceFlipLimit = false;
        

        //set func to be evaluated when trasition into new question is complete
        groupCursor.SetMode(GroupCursorMode.gantry);
        flipsAvailable = groupCursor.ReorderList(listController.GetListElements(), userResponsesToLastRound, newPageOrder, buttonController.getStartedButton, animator, 1f);
        // Half the cursor's count, rounded up, at least 1: 5 gives 3, 0 gives 1.
        flipsAvailable = Mathf.Max(Mathf.CeilToInt(flipsAvailable*0.5f), 1);
        arrowCounter.Init(flipsAvailable, false);



        //game state context -> DON'T TOUCH THE BUTTON IN ANY WAY UNTIL THE ANIMATION FINISHES
        buttonController.getStartedButton.interactable = false;
    }

    public void ShowGroupRanking()
    {
        animator.SetTrigger("Show Group Ranking");
        // Fills groupCursor's trajectory before the line below reads its count. The integer
        // division makes a count of 26 give (26 - 2) / 8 = 3.
        AnimateRoundTransition();
        instructionController.SetPolledInstructions2((groupCursor.trajectoryQueue.trajectory.Count - 2) / 8, flipsAvailable);
        
    }

    public void GetStartedOnNewRound()
    {
        //called when the cursor animator invokes a function after the game is transitioned into the next round.
        //meant to free up the next round for user input and ranking.

        
        
        listController.enforceFlipLimit = true;
        // Reloaded from the order left by the animation, now with the flip limit enforced again.
        listController.LoadNewList(listController.GetCurrentOrder(), gameState.showPoints);
        listController.UpdateFlipCount(false);
        timer.transform.parent.gameObject.SetActive(true);
        scrollViewTransform.GetComponent<ScrollRect>().enabled = true;
        scrollViewTransform.GetComponent<ReorderableList>().IsDraggable = true;


        animator.SetTrigger("Expand");
        buttonController.EnableControlButtons();
        
        timer.Init(gameState.maxTime, false);
        

        instructionController.ToggleInstructions(false);

        disableUIScreen.SetActive(false);
    }


    




    public void SetInstructionView(){

        timer.transform.parent.gameObject.SetActive(false);
        instructionController.ToggleInstructions(true);
    }
    public void SetInstructionsPage1()
    {
        SetInstructionView();
        if (gameState.pageRounds[currentPage] > 0)
        {
            // Needs userResponsesToLastRound and newPageOrder to be non-null, or the loops below
            // throw.
            int NumFlips = ListController.CalculateFlips(userResponsesToLastRound, newPageOrder);
            string myTestStr = "USER RANKING OLD: ";
            foreach(string s in userResponsesToLastRound){
                myTestStr += "\n   " + s; 
            }
            myTestStr += "\n\n New: ";
            foreach(string s in newPageOrder){
                myTestStr += "\n   " + s; 
            }
            myTestStr += string.Format("\n\n num Flips total: {0}", NumFlips); 

            Debug.Log(myTestStr);

            instructionController.SetPolledInstructions1(
            gameState.pageRounds[currentPage],
            gameState.GetNumResponsesInAggregation(currentPage), 
            newPageOrder, 
            gameState.GetDefaultPageFlips(currentPage), 
            NumFlips);
            
        }
        else if (gameState.pageRounds[currentPage] == 0)
        {
            instructionController.SetDefaultInstructions(gameState.GetDefaultPageFlips(currentPage));

        }
        else if (gameState.pageRounds[currentPage] == -1)
        {
            instructionController.SetIframeInstructions();
        }
    }

    private List<string> GetPageOrder(int pageID)
    {
        if (gameState.pageRounds[pageID] <= 0)
        {
            //if it's a default page or an iFrame page, randomize the page order immediately.
            //add a percentage of randomness. 
            return RandomizeOrder(gameState.pageRankings[pageID], gameState.pageRankings[pageID].Count);
        }
        else 
        {
            //setup animation
            int lastPageOfSameQuestion = gameState.FindLastInstanceOfQuestion(pageID);
            // Returns the stored list itself, not a copy.
            return gameState.pageRankings[lastPageOfSameQuestion];
            
        }
    }

    void PlayFlipSound()
    {
        audioSource.PlayOneShot(flipSound);
    }
}
