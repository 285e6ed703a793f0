using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using System.Linq;
using System;

public class GameStateInterface : NetworkBehaviour
{
    //Singleton:
    public static GameStateInterface instance;

    //SyncVars:
    [SyncVar] public string sessionID;
    [SyncVar] public int maxTime = 45; // This is never used
    [SyncVar] public bool showPoints;
    [SyncVar] public int minResponsesToNextRound;
    [SyncVar] public int numPages;
    [SyncVar] public int activePageID;
    [SyncVar] public int numUsers;
    [SyncVar] public SessionSettings sessionSettings;
    public readonly SyncList<QuestionSettings> pageSettings = new SyncList<QuestionSettings>();
    public readonly SyncList<int> pageRounds = new SyncList<int>();
    public readonly SyncList<string> pageTexts = new SyncList<string>();
    public readonly SyncList<int> pageQuestionIDs = new SyncList<int>();
    public readonly SyncList<List<string>> pageRankings = new SyncList<List<string>>();
    public readonly SyncList<int> responsesReceivedToPage = new SyncList<int>();
    public readonly SyncList<float[]> receivedRankCounter = new SyncList<float[]>();
    public readonly SyncList<float[]> shownRankCounter = new SyncList<float[]>();

    private float[] itemRankFrequency;
    private float[] shownRankFrequency;

    //Aggregation Data:
    private AggregationRequestQueue aggregationQueue = new AggregationRequestQueue();
    private List<QuestionResponse> questionResponses = new List<QuestionResponse>();
    private List<ConfidenceResponse> confidenceResponses = new List<ConfidenceResponse>();
    public List<AggregationLogEntry> aggregationLog = new List<AggregationLogEntry>();



    //Accessors:
    private List<Player> players;
    public Player localPlayer; // the localPlayer is the player (client on this PC) 

    //Set Settings:
    public void Start()
    {
        if (isServer)
        {
            StartServer();
        }

        // Assigned on both server and client. Only the server runs StartServer.
        instance = this;
    }

    private DatabaseAccessor database;

    private void StartServer()
    {
        Debug.Log("Starting server.");
        // A new file-time string each time the server starts or resets. ResetServer relies on this
        // so clients can tell that a restart happened.
        sessionID = DateTime.Now.ToFileTimeUtc().ToString();
        database = GameObject.Find("DatabaseAccessor(Clone)").GetComponent<DatabaseAccessor>();
        question = database.currentQuestion;
    }

    public async void ResetServer()
    {
        if (!isServer) { return; }

        Debug.Log("Resetting Server");

        // Create a new session ID so RPS clients know we've restarted
        StartServer();
        // Make a note in logs that this happened
        Debug.Log("Updating Question Set");
        database.GetQuestionSet();
        // Reset the list of ranking requests waiting for results
        Debug.Log("Clearing Aggregation Queue");
        aggregationQueue.Clear();

    }
    #region Updates from the server

    private void Update()
    {
        if (isServer)
        // These only need to happen on the server
        {
            UpdateNumUsers();
            UpdatePlayerList();
            MaybeHandleAggregationRequests();
            // Every 100 frames, run certain maintenance tasks & report status
            if (Time.frameCount % 100 == 0)
            {
                if (saveNextFrame)
                {
                    SaveGameStateInDatabase();
                    saveNextFrame = false;
                    Debug.Log("Saved Data to Database.");
                }

                Debug.Log(string.Format("GameStateInterface is working, {0} seconds in, {1} frames", (int)Time.fixedTime, Time.frameCount));

                // Forces the queue to be scanned again at least every 100 frames, even without a
                // new submission.
                aggregationQueue.hasNewUpdates = true;
                MaybeEnableNextPage();
            }
        }
    }

    /// <summary>
    /// Counts only non-null server connections.
    /// </summary>
    private void UpdateNumUsers()
    {
        int numConnections = 0;
        foreach (var c in NetworkServer.connections.Values)
        {
            if (c != null)
                numConnections++;
        }
        numUsers = numConnections;
    }

    private void UpdatePlayerList()
    {
        players = UnityEngine.Object.FindObjectsOfType<Player>().ToList();
    }





    #endregion

    #region Set initial variables for the current session
    public PageQueue pageQueue;
    public Question question;

    public void SetQuestion(Question q)
    {
        if (!isServer) return;
        Debug.Log("Server now setting question");
        question = q;
    }

    public int GetDefaultPageFlips(int pageID)
    {
        return pageSettings[pageID].objects.Count;
    }

    /// <summary>
    /// Allows a server to create a new game state.
    /// </summary>
    public void SetQuestionQueue(PageQueue qQueue)
    {
        if (!isServer) return;
        Debug.Log("SetQuestionQueue: now running");
        pageQueue = qQueue;

        sessionSettings = qQueue.settings;
        question = pageQueue.questions[0];
        showPoints = question.settings.showPoints;

        minResponsesToNextRound = sessionSettings.responsesPerRound;

        numPages = pageQueue.questions.Count;
        activePageID = 0;

        //Local Calculations:
        pageSettings.Clear();
        foreach (Question q in qQueue.questions)
        {
            pageSettings.Add(q.settings);
        }

        pageQuestionIDs.Clear();
        List<Question> questions = new List<Question>();
        foreach (Question q in qQueue.questions)
        {
            if (!questions.Contains(q))
            {
                questions.Add(q);
            }

            // Equal questions share the ID of their first occurrence. For example, questions A, B,
            // A get IDs 0, 1, 0, which is how FindLastInstanceOfQuestion links repeated passes.
            pageQuestionIDs.Add(questions.FindIndex(o => o == q));
        }

        pageRankings.Clear();
        for (int i = 0; i < numPages; i++)
        {
            pageRankings.Add(qQueue.questions[i].settings.objects);
        }

        pageRounds.Clear();
        for (int i = 0; i < numPages; i++)
        {   
            pageRounds.Add(qQueue.rounds[i]);
        }

        responsesReceivedToPage.Clear();
        for (int i = 0; i < numPages; i++)
        {
            responsesReceivedToPage.Add(0);
        }

        receivedRankCounter.Clear();
        shownRankCounter.Clear();
        for (int i = 0; i < numPages; i++)
        {   
            // The n * n size must match the layout used by GetCounterIndexFromRank.
            receivedRankCounter.Add(new float[pageSettings[i].objects.Count * pageSettings[i].objects.Count]);
            shownRankCounter.Add(new float[pageSettings[i].objects.Count * pageSettings[i].objects.Count]);
        }


        questionResponses.Clear();
        confidenceResponses.Clear();
        aggregationLog.Clear();
    }

    /// <summary>
    /// The last page has no successor, so it counts as finished.
    /// </summary>
    public bool IsFinished(int pageID)
    {
        // This is a holdover from when pages could be repeated. Maintained in case we want to revert.
        return (pageID >= numPages - 1);
    }

    private bool IsNextPageReady()
    {
        // The index activePageID + 1 exists only because MaybeEnableNextPage checks IsFinished
        // first. A spectator page (rounds <= 0) needs no responses and opens immediately.
        if (pageRounds[activePageID + 1] <= 0 || GetNumResponsesToPage(activePageID + 1) >= minResponsesToNextRound)
        {
            Debug.Log("IsNextPageReady: next page is ready.");
            return true;
        }
        return false;
    }


    #endregion

    #region Get and Set Data from PlayerSubmissions
    public void AddConfidence(ConfidenceResponse confidence)
    {
        confidenceResponses.Add(confidence);
    }

    /// <summary>
    /// Each counter array is a flattened square grid with one cell per (rank, item) pair. Its side
    /// length is recovered from the array length. For example, with 4 items the array holds 16
    /// cells, so rank 2 and item 1 map to 2 * 4 + 1 = 9.
    /// </summary>
    public int GetCounterIndexFromRank(int page, int rank, int objectID)
    {
        int numObjects = (int)Mathf.Sqrt(receivedRankCounter[page].Length);
        return rank * numObjects + objectID;
    }

    private int GetCounterIndexFromString(string item, int rank, int page)
    {
        int objectID = pageSettings[page].objects.FindIndex(o => o == item);
        // Check to make sure the item is on the list.
        if (objectID >= 0 & objectID < receivedRankCounter[page].Length)
        {
            return GetCounterIndexFromRank(page, rank, objectID);
        }
        else
        {
            Debug.LogError(string.Format("Index not found... Item:  {0}, original index: {1}, rank: {2}, page: {3}", item, objectID, rank, page));
            return -1;
        }
    }

    /// <summary>
    /// In every branch the two weights sum to 1, so they only decide the split.
    /// </summary>
    public (float, float) GetEndpointConvictionWeights (QuestionResponse response, string item, float[] changeInRankCounts)
    {
        if (response.itemsMoved.Contains(item))
        {
            // More credit where the item is now, less where the item began
            return (0.8f, 0.2f);
        }
        else if (response.totalMovesAllotted == response.itemsMoved.Count)
        {
            // Partial credit to where the item began
            return (0.4f, 0.6f);
        }
        else
        {
            // partially credit item ending place and beginning place
            return (0.6f, 0.4f);
        }
    }

    /// <summary>
    /// The challenge index is the item's place in the ranking the user was shown. An item that ends
    /// more than one place away from where it was, exactly at that shown place, is weighted 0.8.
    /// </summary>
    public float GetConvictionMultiplier(QuestionResponse response, string item, int oldIndex, int newIndex, int challengeIndex)
    {
        // If conviction item wasn't moved, but you agree with it, give a bump in weightings:
        if (response.itemsMoved.Contains(item) && oldIndex == newIndex)
        {
            return 1.2f;
        }
        // If you disagreed with the item and moved it down, give all disagreed items a big push.
        if (Mathf.Abs(challengeIndex - oldIndex) > 1 && challengeIndex == newIndex)
        {
            return 0.8f;
        }
        return 1f;
    }

    /// <summary>
    /// On round 0, each item adds 1 to its (position, item) cell. On later rounds, each item's
    /// single unit is split between where it ended and where it was in the previous round. The
    /// split depends on whether it was moved, or on whether all allotted moves were used.
    /// </summary>
    public void UpdateQuestionResponseCount(QuestionResponse response)
    {
        Debug.Log("UpdateQuestionResponseCount: server working");
        float[] changeInCounts = new float[receivedRankCounter[response.page].Length];

        // Make sure the list is the right length:
        if (pageSettings[response.page].objects.Count != response.finalList.Count)
        {
            Debug.LogError(
                string.Format(
                    "Response length doesn't match expectations: expected {0}, received: {1}. \n Received List: {2}, " +
                    " \n Object List: {3}",
                    pageSettings[response.page].objects.Count,
                    response.finalList.Count,
                    DebugLogUtils.ListToItemizedString(response.finalList),
                    DebugLogUtils.ListToItemizedString(pageSettings[response.page].objects)
                    )
                );
        }
        Debug.Log("UpdateQuestionResponseCount: server working 2");

        try
        {
            // For each item received:
            for (int index = 0; index < response.finalList.Count; index++)
            {
                string item = response.finalList[index];
                // Get index in original order
                int itemID = pageSettings[response.page].objects.FindIndex(o => o == item);
                // Double check it was found:
                if (itemID >= 0 & itemID < receivedRankCounter[response.page].Length)
                {
                    int rank = GetCounterIndexFromRank(response.page, index, itemID);

                    // This is the first run collecting rankings, so there's no new ones to process yet.
                    if (pageRounds[response.page] == 0)
                    {
                        changeInCounts[rank]++;
                    }
                    // This is round two+, apply conviction weighting
                    else
                    {
                        // index in last round
                        int oldIndex = response.previousRoundList.FindIndex(o => o == item);

                        // An item missing from previousRoundList gives oldIndex -1. This produces
                        // a negative cell index, which the catch below handles.
                        int oldIndexToChallengeRankDelta = GetCounterIndexFromRank(response.page, oldIndex, itemID);

                        if (response.itemsMoved.Contains(item))
                        {
                            // More credit to where the item ended in this round
                            changeInCounts[rank] += 0.8f;
                            // Less credit to all where the item began
                            changeInCounts[oldIndexToChallengeRankDelta] += 0.2f;
                        }
                        else if (response.totalMovesAllotted == response.itemsMoved.Count)
                        {
                            // Give some credit to where the item started.
                            changeInCounts[rank] += 0.4f;
                            // Same amount of credit
                            changeInCounts[oldIndexToChallengeRankDelta] += 0.6f;
                        }
                        else
                        {
                            // Give credit to an element conviction is where you are, and where you were.
                            changeInCounts[rank] += 0.6f;
                            changeInCounts[oldIndexToChallengeRankDelta] += 0.4f;
                        }
                    }
                }
            }

            //record this response information:
            response.convictions = changeInCounts;

            // Update the total received ranking counts for the page
            for (int i = 0; i < receivedRankCounter[response.page].Length; i++)
            {
                // Totals are added only after every item has been processed. If any index throws,
                // this response contributes nothing to the page counter and its convictions stay
                // unset.
                receivedRankCounter[response.page][i] += changeInCounts[i];
            }
        }
        catch (IndexOutOfRangeException)
        {
            Debug.LogError(
                    string.Format(
                        "------\nERROR: Index Out of Range.\n User={0}, Page={1},\n Expected response of length:{2}, " +
                        "received final rank of length: {3}. \n Final list: {4}\n------\n",
                        response.user,
                        response.page,
                        receivedRankCounter[response.page].Length,
                        response.finalList.Count,
                        DebugLogUtils.ListToItemizedString(response.finalList)
                        )
                    );
        }
    }

    /// <summary>
    /// Spreads convictionWeight over every rank from oldIndex to newIndex inclusive. Each rank's
    /// share is interpolated between the two endpoint weights, and the shares are divided by their
    /// sum, so the total added is always convictionWeight. For example, old 0, new 2 and weights
    /// 0.2 / 0.8 give raw shares 0.2, 0.5 and 0.8 (sum 1.5), so the ranks receive about 0.133,
    /// 0.333 and 0.533 times convictionWeight.
    /// </summary>
    private float[] ApplyConviction(int page, int itemID, int oldIndex, float  oldIndexWeight, 
                                    int newIndex, float newIndexWeight, float[] changeInRankCounts,
                                    float convictionWeight)
    {
        // scale the conviction being sent ot each index
        float multiplier = 0f;
        int convictionSign = (int)Mathf.Sign(newIndex - oldIndex);
        // The step sign makes the walk work in either direction. The loop bound is one step past
        // newIndex so that newIndex itself is included. The only caller passes differing indices.
        for (int i = oldIndex; i != newIndex + convictionSign; i+= convictionSign)
        {
            multiplier += Mathf.Lerp(oldIndexWeight, newIndexWeight, Mathf.InverseLerp(oldIndex, newIndex, i));
        }
        // send a scaled amount of conviction to each index:
        for (int i = oldIndex; i != newIndex + convictionSign; i += convictionSign)
        {
            int rank = GetCounterIndexFromRank(page, i, itemID);
            changeInRankCounts[rank] += Mathf.Lerp(oldIndexWeight, newIndexWeight, Mathf.InverseLerp(oldIndex, newIndex, i)) / multiplier * convictionWeight;
        }
        return changeInRankCounts;
    }

    /// <summary>
    /// Each item contributes convictionWeight in total (0.8, 1 or 1.2). An unmoved item puts all of
    /// it on its current cell. A moved item spreads it along the path between its previous and
    /// current ranks.
    /// </summary>
    public void UpdateQuestionResponseCountV2(QuestionResponse response)
    {
        Debug.Log("UpdateQuestionResponseCount: server working");
        float[] changeInCounts = new float[receivedRankCounter[response.page].Length];

        // Make sure the list is the right length:
        if (pageSettings[response.page].objects.Count != response.finalList.Count)
        {
            Debug.LogError(
                string.Format(
                    "Response length doesn't match expectations: expected {0}, received: {1}. \n Received List: {2}, " +
                    " \n Object List: {3}",
                    pageSettings[response.page].objects.Count,
                    response.finalList.Count,
                    DebugLogUtils.ListToItemizedString(response.finalList),
                    DebugLogUtils.ListToItemizedString(pageSettings[response.page].objects)
                    )
                );
        }
        Debug.Log("UpdateQuestionResponseCount: server working 2");

        try
        {
            // For each item received:
            for (int currentIndex = 0; currentIndex < response.finalList.Count; currentIndex++)
            {
                string item = response.finalList[currentIndex];
                // Get index in original order
                int itemID = pageSettings[response.page].objects.FindIndex(o => o == item);
                // Double check it was found:
                if (itemID >= 0 & itemID < receivedRankCounter[response.page].Length)
                {
                    int rank = GetCounterIndexFromRank(response.page, currentIndex, itemID);

                    // This is the first run collecting rankings, so there's no new ones to process yet.
                    if (pageRounds[response.page] == 0)
                    {
                        changeInCounts[rank]++;
                    }
                    // This is round two+, apply conviction weighting
                    else
                    {
                        // index in last round
                        int oldIndex = response.previousRoundList.FindIndex(o => o == item);

                        // how much conviction to give depending on interactions from user
                        float convictionWeight = GetConvictionMultiplier(
                            response,
                            item,
                            oldIndex,
                            currentIndex,
                            response.initialList.FindIndex(o => o == item));

                        if (oldIndex == currentIndex)
                        {
                            // The item wasn't moved: no change
                            changeInCounts[rank] += 1f * convictionWeight;
                        }
                        else 
                        {
                            // when the item has been moved: lerp and normalize and add to distribution
                            (float newIndexWeight, float oldIndexWeight) = GetEndpointConvictionWeights(response, item, changeInCounts);
                            // The tuple is returned as (current position weight, previous position
                            // weight). Its order must match this deconstruction.
                            changeInCounts = ApplyConviction(response.page, itemID,
                                oldIndex, oldIndexWeight,
                                currentIndex, newIndexWeight,
                                changeInCounts, convictionWeight
                                );
                        }
                    }
                }
            }

            //record this response information:
            response.convictions = changeInCounts;

            // Update the total received ranking counts for the page
            for (int i = 0; i < receivedRankCounter[response.page].Length; i++)
            {
                receivedRankCounter[response.page][i] += changeInCounts[i];
            }

        }
        catch (IndexOutOfRangeException)
        {
            Debug.LogError(
                    string.Format(
                        "------\nERROR: Index Out of Range.\n User={0}, Page={1},\n Expected response of length:{2}, " +
                        "received final rank of length: {3}. \n Final list: {4}\n------\n",
                        response.user,
                        response.page,
                        receivedRankCounter[response.page].Length,
                        response.finalList.Count,
                        DebugLogUtils.ListToItemizedString(response.finalList)
                        )
                    );
        }
    }


    // Save and Update GameState

    /// <summary>
    /// Method to accept and store new information each time a user calls "Submit".
    /// </summary>
    public void AddResponse(QuestionResponse response, NetworkConnection con)
    {
        // Rejects null lists and any page index outside the per-page collections. Without this,
        // the counters below would index out of range.
        if (response == null || response.finalList == null ||
            response.page < 0 || response.page >= receivedRankCounter.Count ||
            response.page >= pageSettings.Count || response.page >= pageRounds.Count ||
            response.page >= responsesReceivedToPage.Count)
        {
            Debug.LogError(string.Format(
                "AddResponse: response refers to a page that does not exist. Page: {0}, number of pages: {1}",
                response == null ? -1 : response.page,
                receivedRankCounter.Count));
            return;
        }

        response.timeReceivedByServer = DateTime.Now.ToFileTimeUtc();
        questionResponses.Add(response);

        if (!sessionSettings.convictionV2)
        {
            UpdateQuestionResponseCount(response);
        }
        else
        {
            UpdateQuestionResponseCountV2(response);   
        }

        // The queued request is for the following page. Its ranking is built from the data for
        // this page's question.
        RequestNewRoundRanking(response, con);
        // The counter must be incremented before RecalculateQuestionRankings, because that call
        // runs MaybeEnableNextPage, which reads the counter to decide whether to advance.
        IncrementPageResponseCounter(response);
        RecalculateQuestionRankings(response);
        saveNextFrame = true;
    }

    /// <summary>
    /// Adds a server request to find a new ranking to show to this user, notifying the server.
    /// </summary>
    /// <param name="response">The user's response to a question.</param>
    /// <param name="con">the connection (i.e., ID for associating with players and sending them data)</param>
    public void RequestNewRoundRanking(QuestionResponse response, NetworkConnection con)
    {
        aggregationQueue.AddRequestToQueue(new AggregationRequest(response.user, response.page + 1, con));
    }

    public void MaybeHandleAggregationRequests()
    {
        if (aggregationQueue.hasNewUpdates)
        {
            HandleAggregationRequests();
        }
    }

    /// <summary>
    /// A request is resolved only after its ranking was sent. A request whose player is not found,
    /// or whose ranking throws, is left unresolved in the queue.
    /// </summary>
    private void HandleAggregationRequests()
    {
        if (!isServer)
        {
            Debug.LogError("HandleAggregationRequests called on client, not server");
            return;
        }

        // get all the requests that are not finished
        List<AggregationRequest> requestsToResolve = aggregationQueue.GetAvailableRequests(activePageID);
        Debug.Log(string.Format("Trying to resolve: {0} requests", requestsToResolve.Count));

        // Loop through the requests and find an ideal ranking:
        foreach (AggregationRequest r in requestsToResolve)
        {
            try
            {
                // Each connection's first owned object is taken as its Player. The requester is
                // then matched by whether its connection owns that player's identity.
                players = new List<Player>();
                foreach (var c in NetworkServer.connections.Values)
                {
                    if (c != null && c.clientOwnedObjects.Count > 0)
                    {
                        players.Add(c.clientOwnedObjects.First().GetComponent<Player>());
                    }
                }

                Player playerRequestingRanking = players.Find(o => r.con.clientOwnedObjects.Contains(o.netIdentity));
                if (playerRequestingRanking == null)
                {
                    Debug.Log(string.Format(
                        "Player not found for user. Skipping aggregation resolution: {0}, Page {1}",
                        r.user.username, r.page
                    ));
                    continue;
                }

                // now get a ranking of those responses to send them
                List<string> rankingFromAggregation = GetPageRanking(r.page, r.user);
                Debug.Log(string.Format(
                    "Successfully Generated Aggregated Ranking for user {0}, Page {1}",
                    r.user.username, r.page
                ));

                // send them the result
                playerRequestingRanking.TargetHandleAggregatedRanking(rankingFromAggregation, r.page);

                // Update shown ranking counts if the question isn't a spectator question:
                if (pageRounds[r.page] > 0)
                {
                    // Spectator pages are shown in random order, so they are left out of the shown
                    // counts.
                    AddShownRanking(rankingFromAggregation, r.page, r.user);
                }

                // remove the request
                aggregationQueue.ResolveRequest(r, rankingFromAggregation);
                Debug.Log("Created and resolved ranking request for: " + r.user.username + ".");
            }
            catch
            {
                Debug.LogWarning(string.Format("Could not generate ranking request for: {0}, page {1}", r.user, r.page));
            }
        }
        // We've unset the flag
        aggregationQueue.hasNewUpdates = false;
    }

    public void AddShownRanking(List<string>shownRanking, int page, User user)
    {
        Debug.Log("Received ShownRanking from: " + user.uniqueID + "-" + user.username + ": " + DebugLogUtils.ListToItemizedString(shownRanking) + " \n Incrementing Shown Rankings... ");

        for (int i = 0; i < shownRanking.Count; i++)
        {
            // Increments the (position, item) cell of every item in the ranking that was shown.
            shownRankCounter[page][GetCounterIndexFromString(shownRanking[i], i, page)] ++;
        }
        
        // We only add an entry to the log if it's the last cycle through this question, so log that.
        int lastPageOfSameQuestion = FindLastInstanceOfQuestion(page);
        // The log entry stores copies of the counter arrays, so later increments do not change
        // entries already logged.
        QuestionResponse lastQR = questionResponses.FindLast(o => o.user == user & o.page == lastPageOfSameQuestion);

        // Log the data upon generating it for future reference
        AggregationLogEntry addToLog = new AggregationLogEntry(
            page,
            user,
            shownRanking,
            Time.fixedTime,
            lastQR,
            shownRankCounter[page].ToArray(),
            receivedRankCounter[lastPageOfSameQuestion].ToArray()
            );

        aggregationLog.Add(addToLog);

        Debug.Log("Updated Shown Ranks.");
    }

    /// <summary>
    /// Hyperswarm and bootstrapping use a fixed sample size. Otherwise the count excludes one
    /// response, which is the requester's own.
    /// </summary>
    public int GetNumResponsesInAggregation(int pageID)
    {
        if (sessionSettings.aggregationMechanism == AggregationMechanism.hyperswarm)
        {
            return sessionSettings.hyperswarmSize;
        }
        else if (sessionSettings.aggregationMechanism == AggregationMechanism.bootstrapping)
        {
            return sessionSettings.bootstrappingSamples;
        }
        else
        {
            return GetNumResponsesToPage(pageID) - 1;
        }
    }

    /// <summary>
    /// Responses are counted on the earlier instance of the question, not on pageID itself. So the
    /// readiness of the next page depends on how many answers its question received last time.
    /// </summary>
    public int GetNumResponsesToPage(int pageID)
    {
        if (pageID >= pageRounds.Count || pageID < 0)
            return 0; // This is an invalid page ID
        if (pageRounds[pageID] <= 0)
            return 0; // This is a spectator page, it has no counts

        // Since we allow multiple cycles, we want to count just the most recent one, i.e. starting from the last page for this question
        int lastPageOfSameQuestion = FindLastInstanceOfQuestion(pageID);
        return responsesReceivedToPage[lastPageOfSameQuestion];
    }

    private void IncrementPageResponseCounter(QuestionResponse response)
    {
            responsesReceivedToPage[response.page]++;
    }

    private void RecalculateQuestionRankings(QuestionResponse qR)
    {
        if (!isServer)
        {
            Debug.Log("Question Ranking call not called from SERVER!");
            return;
        }
        Debug.Log("Server now recalculating question rankings");
        List<QuestionResponse> thisQuestionResponses = questionResponses.FindAll(o => o.page == qR.page);
        List<string> newRankings = CalculateRankingFromResponses(thisQuestionResponses, false);
        SetNewOrder(newRankings, qR.page);
        MaybeEnableNextPage();
    }
    /// <summary>
    /// Spectator pages get a shuffle of the stored ranking. Only the probabilistic mechanism is
    /// supported for other pages, and any other mechanism returns null.
    /// </summary>
    public List<string> GetPageRanking(int pageID, User user)
    {
        List<string> rankedElements;
        // Check to make sure round is initial round
        if (pageRounds[pageID] <= 0)
        {
            rankedElements = RandomizeOrder(pageRankings[pageID]);
        }
        else
        {
            switch (sessionSettings.aggregationMechanism)
            {
                case AggregationMechanism.probabilistic:
                    rankedElements = GetProbabilisticRanking(pageID, user);
                    break;
                default:
                    Debug.LogError(string.Format("Aggregation Mechanism not found or no longer supported. Page: {0}, mechanism: {1}.", pageID, sessionSettings.aggregationMechanism));
                    return null;
            }
        }
        return rankedElements;
    }

    public List<string> GetFullRanking(int pageID, User user)
    {
        int lastPageOfSameQuestion = FindLastInstanceOfQuestion(pageID);
        return pageRankings[lastPageOfSameQuestion];
    }

    /// <summary>
    /// Samples with replacement and never picks the requester's own response. If there is no
    /// response from another user, the loop below cannot finish.
    /// </summary>
    public List<string> GetBootstrappedRanking(int pageID, User user)
    {
        int numUsersToSample = sessionSettings.bootstrappingSamples;
        // Get all responses from the relevant page:
        // We only aggregate rankings from the most recent cycle through this question, so log that.
        int lastPageOfSameQuestion = FindLastInstanceOfQuestion(pageID);
        List<QuestionResponse> qResponses = questionResponses.FindAll(o => o.page == lastPageOfSameQuestion);

        // Choose n users at random
        List<QuestionResponse> bootstrappedRankings = new List<QuestionResponse>();
        List<int> sampledUserIndices = new List<int>();
        int newIndex;
        int requestingUserResponseIndex = qResponses.FindIndex(o => o.user.uniqueID == user.uniqueID);

        for (int i = 0; i < numUsersToSample; i++)
        {
            // Get a different index
            newIndex = UnityEngine.Random.Range(0, qResponses.Count);
            //Make sure it ins't the same one:
            if (newIndex == requestingUserResponseIndex)
            {
                i--;
                continue;
            };
            sampledUserIndices.Add(newIndex);
            bootstrappedRankings.Add(qResponses[newIndex]);
        }

        Debug.Log(string.Format("Defined {0} users to aggregate for user {1}: {2} ", numUsersToSample, requestingUserResponseIndex, DebugLogUtils.ListToItemizedString(sampledUserIndices)));

        // Use the function to generate a local ranking:
        List<string> aggregateRanking = CalculateRankingFromResponses(bootstrappedRankings, true);

        Debug.Log("Calculated Bootstrapped Ranking with users: " + DebugLogUtils.ListToItemizedString(aggregateRanking));

        return aggregateRanking;
    }
    
    /// <summary>
    /// Zeroes every cell below clipping * total / numItems. For example, a total of 1, 4 items and
    /// clipping 0.5 give a threshold of 0.125. Negative cells are left out of the total. The array
    /// passed in is modified and then normalized.
    /// </summary>
    public float [] ClipCounts(float [] weights, int numItems)
    {
        float totalWeight = 0f;
        for (int i = 0; i < weights.Length; i++)
        {
            if (weights[i] >= 0) { totalWeight += weights[i]; }
        }

        for (int i = 0; i < weights.Length; i++)
        {
            if (weights[i] < sessionSettings.clipping * totalWeight / numItems)
            {
                weights[i] = 0f;
            }
        }
       
        weights = NormalizeFloatArray(weights);
        return weights;
    }

    /// <summary>
    /// For each item, walks its rank column from the top and then from the bottom. Cells are zeroed
    /// while the running total stays below clipping / numItems. The cell where the total first
    /// reaches that threshold receives the whole running total, so the clipped mass moves inward
    /// instead of being lost. For example, a column of 0.01, 0.02, 0.10 with a threshold of 0.05
    /// becomes 0, 0, 0.13.
    /// </summary>
    public float [] ClipOutliers(float [] weights, int page, int numItems)
    {
        weights = NormalizeFloatArray(weights);
        float total;
        int weightsIndex;
        for (int i = 0; i < numItems; i++)
        {
            total = 0f;
            for (int j = 0; j < numItems; j++)
            {
                weightsIndex = GetCounterIndexFromRank(page, j, i);
                total += weights[weightsIndex];
                if (total < sessionSettings.clipping / numItems)
                {
                    weights[weightsIndex] = 0f;
                }
                else
                {
                    weights[weightsIndex] = total;
                    break;
                }
            }
            total = 0f;
            for (int k = numItems - 1; k > -1; k--)
            {
                weightsIndex = GetCounterIndexFromRank(page, k, i);
                total += weights[weightsIndex];
                if (total < sessionSettings.clipping / numItems)
                {
                    if (weights[weightsIndex] > 0)
                    {
                        Debug.Log(string.Format("Normalized nonzero weight: {0}, item {1}, rank {2}", weights[weightsIndex], i, k));
                    }
                    weights[weightsIndex] = 0f;
                }
                else
                {
                    weights[weightsIndex] = total;
                    break;
                }
            }
        }
        
        weights = NormalizeFloatArray(weights);
        return weights;
    }

    private void LogWeightSelectionError(float [] weights, User user, List<int> itemIDsChosen)
    {
        Debug.LogWarning("This is unexpected: " + DebugLogUtils.ListToItemizedString(weights.ToList()) + ", user: " + user.username + ", chosen items: " + DebugLogUtils.ListToItemizedString(itemIDsChosen) + ", ");
    }

    // Aggregation Methods and Utilities:
    public int GetRandomWeightedIndex(float[] weights, User user, List<int> itemIDsChosen)
    {
        // If weights are null or empty or all are zero, return a random index within the Length of the weights:
        if (weights == null || weights.Length == 0)
        {
            Debug.LogWarning(string.Format("weights not initialized correctly. They are: {0}", weights));
            LogWeightSelectionError(weights, user, itemIDsChosen);
            return UnityEngine.Random.Range(0, weights.Length - 1);
        }
        if (weights.Sum() <= 0)
        {
            Debug.LogWarning("Weights equal 0");
            LogWeightSelectionError(weights, user, itemIDsChosen);
            return UnityEngine.Random.Range(0, weights.Length - 1);
        }

        // Sum the weights
        float totalWeight = 0f;
        for (int i = 0; i < weights.Length; i++)
        {
            if (weights[i] >= 0) { totalWeight += weights[i];}
        }

        // Pick via weighted random sampling:
        float goal = UnityEngine.Random.value;
        float cur = 0f;
        // Walks the cumulative share of the positive weights until it reaches the random goal. For
        // example, weights 0,2,1,1 with a goal of 0.6 pass 0.5 at index 1 and 0.75 at index 2, so
        // index 2 is returned.
        for (int i = 0; i < weights.Length; i++)
        {
            if (weights[i] <= 0)
            {
                continue;
            }
            cur += weights[i] / totalWeight; 
            if (cur >= goal)
            {   
                return i;
            }
        }
        Debug.LogWarning("Item not chosen!");
        LogWeightSelectionError(weights, user, itemIDsChosen);
        return UnityEngine.Random.Range(0, weights.Length - 1);
    }

    /// <summary>
    /// Chooses which already-ordered ranks pool their weights at step currentRankIndex. Entries at
    /// the same parity position in rankOrder are kept. With five items, rankOrder is 4,0,3,1,2:
    /// step 2 pools ranks 4 and 3, and step 3 pools ranks 0 and 1. On the last step every rank is
    /// pooled, because only one item is left.
    /// </summary>
    public List<int> GetRanksToAggregate(List<int> rankOrder, int currentRankIndex)
    {
        List<int> ranksToAggregate = rankOrder.GetRange(0, currentRankIndex + 1);
        if (currentRankIndex == rankOrder.Count - 1)
        {
            return ranksToAggregate;
        }
        else
        {
            return ranksToAggregate.Where((o, i) => i % 2 == currentRankIndex % 2).ToList();
        }
    }

    /// <summary>
    /// An all-zero input stays all zero, because the total is treated as 1. Negative values are not
    /// clamped here.
    /// </summary>
    public float[] ArrayToFrequency(float[] a)
    {
        float[] f = new float[a.Length];
        float total = 0f;
        for (int i = 0; i < a.Length; i++)
        {
            total += a[i];
        }
        if (total == 0) { total = 1; }
        for (int i = 0; i < a.Length; i++)
        {
            f[i] = a[i] / total;
        }
        return f;
    }

    /// <summary>
    /// Clamps negatives to 0 and divides in place. The caller's array is changed and also returned.
    /// </summary>
    private float[] NormalizeFloatArray(float[] floatArray)
    {
        float total = 0f;
        for (int i = 0; i < floatArray.Length; i++)
        {
            // Put 0's back in if negative
            floatArray[i] = Mathf.Max(0, floatArray[i]);
            total += floatArray[i];
        }
        if (total == 0) { total = 1; }

        for (int i = 0; i < floatArray.Length; i++)
        {
            floatArray[i] = floatArray[i] / total;
        }

        return floatArray;
    }

    /// <summary>
    /// Note that numItems here is the counter length, which is items squared, not the item count.
    /// Without feedback the clipped frequencies are used as they are. Otherwise, a cell loses
    /// weight the more often it has already been shown and the more the requesting user placed the
    /// item there.
    /// </summary>
    private float[] GetSelectionProbabilities(float[] clippedFrequencies, int lastPageOfSameQuestion, int currentPage, float[] submittedFrequency, int numResponses)
    {
        int numItems = receivedRankCounter[lastPageOfSameQuestion].Length;
        float[] countsRemaining = new float[numItems];
        if (!sessionSettings.feedback)
        {
            return clippedFrequencies;
        }
        if (sessionSettings.challenge)
        {
            float[] challengeRankFrequency = new float[numItems];
            // Get probability of item ranks & shown ranks
            itemRankFrequency = clippedFrequencies;
            shownRankFrequency = ArrayToFrequency(shownRankCounter[currentPage]);

            // Get challenge scores per item:
            for (int i = 0; i < numItems; i++)
            {
                challengeRankFrequency[i] = Mathf.Max(itemRankFrequency[i] - shownRankFrequency[i], 0f);
            }
            // Normalize challengeScores:
            challengeRankFrequency = NormalizeFloatArray(challengeRankFrequency);
            // for each item find the probability of items staying at the same rank:
            for (int i = 0; i < numItems; i++)
            {
                // The user's own submitted cells hold a count of 1, so half of a full cell is
                // removed. The small term proportional to the received frequency keeps any
                // received cell from reaching exactly zero.
                countsRemaining[i] = Mathf.Max(challengeRankFrequency[i] - submittedFrequency[i] / 2, 0f) + 0.00001f * itemRankFrequency[i]; // Makes sure there is something there
            }

        }
        else
        {
            // Get probabilities of item ranks, challenge ranks, and submitted ranks
            itemRankFrequency = ArrayToFrequency(receivedRankCounter[lastPageOfSameQuestion]);
            shownRankFrequency = ArrayToFrequency(shownRankCounter[currentPage]);

            // for each item find the probability of items staying at the same rank:
            for (int i = 0; i < receivedRankCounter[lastPageOfSameQuestion].Length; i++)
            {
                // This branch reads the raw received counts rather than clippedFrequencies. The
                // user's submission is scaled by the number of responses on the page. The 0.01
                // floor keeps every received cell selectable.
                countsRemaining[i] = Mathf.Max(itemRankFrequency[i] - shownRankFrequency[i] - submittedFrequency[i] / numResponses, 0f) + 0.01f * itemRankFrequency[i];
            }
        }
        return countsRemaining;
    }

    /// <summary>
    /// Fills the ranks one at a time in rankOrder. Each step draws one not-yet-chosen item,
    /// weighted by its summed selection probability over the pooled ranks. Chosen items keep weight
    /// 0, and the rest start at Epsilon, so the weights stay positive while any item remains.
    /// </summary>
    public string[] SelectItems(
        int numItems, List<int> rankOrder, float [] probabilityOfSelection, int lastPageOfSameQuestion, User user)
    {
        // To make this agnostic whether we allow repeats, we'll track which elements have been "selected" and skip them in further iterations

        List<int> itemIDsChosen = new List<int>();
        float[] rankWeights;
        // Each rank we gather item-specific weights across all ranks we have looked at so far:
        for (int rankIndex = 0; rankIndex < numItems; rankIndex++)
        {
            // Get the ranks already treated to apply:
            List<int> RanksToAggregate = GetRanksToAggregate(rankOrder, rankIndex);

            // Sum the weights for each item in at this point of consideration from previously considered items:
            rankWeights = new float[numItems];
            for (int itemID = 0; itemID < numItems; itemID++)
            {
                if (itemIDsChosen.Contains(itemID))
                {
                    // We're not counting this one anymore, it was already considered
                    continue;
                }
                // Small value so it can't be zero
                rankWeights[itemID] += Mathf.Epsilon;
                foreach (int rank in RanksToAggregate)
                {
                    rankWeights[itemID] += probabilityOfSelection[GetCounterIndexFromRank(lastPageOfSameQuestion, rank, itemID)];
                }
            }

            // Find item ranked at this stage
            if (rankWeights.Sum() == 0)
            {
                Debug.LogError("CountsRemaining sums to 0, position 2");
            }

            // select a randomly weighted, unconsidered entry, using the counts from previously considered ranks
            int chosenItemID = GetRandomWeightedIndex(rankWeights, user, itemIDsChosen);
            if (chosenItemID == -1)
            {
                Debug.LogError("Shouldn't be");
            }
            itemIDsChosen.Add(chosenItemID);
        }

        // Place the items in the order they were chosen
        string[] rankedElements = new string[numItems];
        // The k-th chosen item is placed at rank rankOrder[k], not at position k.
        for (int itemIndex = 0; itemIndex < numItems; itemIndex++)
        {
            // The item chosen at this step
            string thisItem = pageSettings[lastPageOfSameQuestion].objects[itemIDsChosen[itemIndex]];
            
            // Its position in the final ordering
            rankedElements[rankOrder[itemIndex]] = thisItem;
        }
        return rankedElements;
    }

    public List<string> GetProbabilisticRanking(int pageID, User user)
    {
        Debug.Log(string.Format("Creating probabilistic ranking for: {0}, page: {1}", user.username, pageID));

        int lastPageOfSameQuestion = FindLastInstanceOfQuestion(pageID);
        int numItems = pageSettings[lastPageOfSameQuestion].objects.Count;
        string[] rankedElements = new string[numItems];

        // Capture the probability that existing items remain at their current positions, following the shown and submitted counts:
        // first establish the order in which to aggregate:
        List<int> rankOrder = Enumerable.Range(0, numItems).ToList();
        // Orders ranks from the outside in, alternating ends. For five items, the distances from
        // the middle (2) are 2,1,0,1,2. The stable sort gives 2,1,3,0,4, and reversing it gives
        // 4,0,3,1,2.
        rankOrder = rankOrder.OrderBy(o => Mathf.Abs(o - (rankOrder.Count / 2))).Reverse().ToList();

        Debug.Log("Get the user's last ranking for this question.");
        // because we allow more than one cycle through a question, we want to get the latest one, from the last page with the same question ID
        QuestionResponse lastQR = questionResponses.FindLast(o => o.user == user & o.page == lastPageOfSameQuestion);
        float[] submittedCountsByItem = new float[receivedRankCounter[pageID].Length];
        // Stays at 1 when the user has no earlier response. In that case the submitted counts are
        // all zero, so the division in GetSelectionProbabilities has no effect.
        int numResponsesInSubmitted = 1;

        if (lastQR != null)
        {
            // Use the increments in these repsonses to bias ranking
            for (int index = 0; index < lastQR.finalList.Count; index++)
            {
                // get index of the item
                int itemID = pageSettings[pageID].objects.FindIndex(o => o == lastQR.finalList[index]);
                // apply the item increment 
                submittedCountsByItem[GetCounterIndexFromRank(lastPageOfSameQuestion, index, itemID)]++;
            }

            // Count the number of responses so far to the question:
            numResponsesInSubmitted = questionResponses.FindAll(o => o.page == lastPageOfSameQuestion).Count;
        }
        // Clip weights at the pragmatic stage - e.g. to account for unpopular rankings, etc.
        Debug.Log("Apply clipping to received probabilities, then get selection probabilities from that.");
        float[] itemCountsToFrequencies = ArrayToFrequency(receivedRankCounter[lastPageOfSameQuestion]);
        float[] clippedFrequencies;
        if (sessionSettings.outlierClipping) {
            clippedFrequencies = ClipOutliers(itemCountsToFrequencies, pageID, numItems);
        } else {
            clippedFrequencies = ClipCounts(itemCountsToFrequencies, numItems);
        }
        // Get Probabilities of selection that decrease with shown and submittd rankings
        float[] probabilityOfSelection = GetSelectionProbabilities(clippedFrequencies, lastPageOfSameQuestion, pageID, submittedCountsByItem, numResponsesInSubmitted);

        Debug.Log("Generate a final set of chosen rankings from this list");
        // Run this five times and get the best for "challenge" since it has noise to it.
        if (sessionSettings.challenge && lastQR != null)
        {
            float challengeScore = float.NegativeInfinity;
            // List of user's previous ranking for comparison:
            List<string> previousUserRanking = lastQR.finalList;
            // Takes the highest Distance from the user's previous ranking out of five draws.
            // Starting from negative infinity means the first draw is always accepted, and the
            // strict comparison keeps the earliest draw on a tie.
            for (int i = 0; i < 5; i++){
                string[] testString = SelectItems(numItems, rankOrder, probabilityOfSelection, lastPageOfSameQuestion, user);
                float thisDistance = MoveAlgorithm.Distance(testString.ToList(), previousUserRanking);
                if (thisDistance > challengeScore)
                {
                    Debug.Log(string.Format("{0}, {1},{2},{3}", thisDistance,challengeScore,testString,previousUserRanking));
                    rankedElements = testString;
                    challengeScore = thisDistance;
                }
            }
        }
        // Else, just get one aggregation
        else
        {
            // Generate what the object ranking should look like:
            rankedElements = SelectItems(numItems, rankOrder, probabilityOfSelection, lastPageOfSameQuestion, user);
        }
        Debug.Log("Rankings Generated");
        return rankedElements.ToList();
    }

    /// <summary>
    /// Each item scores the sum of its positions across responses, and a lower sum ranks higher.
    /// For example, A,B,C and B,A,C give A 1, B 1 and C 4, so the result is A, B, C. Ties keep
    /// their order of first appearance. An item that is missing from some responses gets a smaller
    /// sum.
    /// </summary>
    private List<string> CalculateRankingFromResponses(List<QuestionResponse> responses, bool printCounts = false)
    {

        Debug.Log("CalculateRankingFromResponses: Calculating Local Group Ranking for userIDs");
        Dictionary<string, int> resultCounter = new Dictionary<string, int>();
        foreach (QuestionResponse response in responses)
        {
            for (int i = 0; i < response.finalList.Count; i++)
            {
                if (!resultCounter.ContainsKey(response.finalList[i]))
                {
                    resultCounter.Add(response.finalList[i], 0);
                }
                resultCounter[response.finalList[i]] += i;
            }
        }

        List<string> processedResults = new List<string>();
        foreach (KeyValuePair<string, int> item in resultCounter.OrderBy(key => key.Value))
        {
            processedResults.Add(item.Key);
        }

        if(printCounts)
        {
            Debug.Log(resultCounter);
        }

        return processedResults;
    }

    /// <summary>
    /// Each pick comes from the first maxMovement remaining elements, so an element can move at
    /// most that far forward. The default of -1 gives a full shuffle, and a value of 1 keeps the
    /// order unchanged.
    /// </summary>
    public List<string> RandomizeOrder(List<string> elementOrder, int maxMovement = -1)
    {
        if (maxMovement == -1)
        {
            maxMovement = elementOrder.Count;
        }
        List<string> randomOrdering = new List<string>();
        List<string> unchosenElements = new List<string>(elementOrder);
        for(int time = unchosenElements.Count, i = 0; i < time; i++)
        {
            int indexToAdd = UnityEngine.Random.Range(0, Mathf.Min(maxMovement, time - i)); // modulate maximum movement by parameter above
            randomOrdering.Add(unchosenElements[indexToAdd]);
            unchosenElements.RemoveAt(indexToAdd);
        }
        return randomOrdering;
    }

    private void PrintRankings()
    {
        for (int i = 0; i < pageRankings.Count; i++)
        {
            Debug.Log(string.Format("Page {0} ranking: {1} Items \n {2}", i, pageRankings[i].Count ,FormatListOfStrings(pageRankings[i])));
        }
    }

    private string FormatListOfStrings(List<string> listString)
    {
        string formattedListString = "";
        foreach (string el in listString)
        {
            formattedListString = formattedListString + el + "\n";
        }
        return formattedListString;
    }

    private void SetNewOrder(List<string> newOrder, int page)
    {
        if (!isServer)
        {
            Debug.Log("SetNewOrder not called from SERVER!");
            return;
        }
        while (pageRankings.Count < page)
        {
            pageRankings.Add(new List<string>());
        }
        // Replaces the page's stored ranking with the aggregate of all responses to this exact
        // page. Spectator pages shuffle the stored ranking, and GetFullRanking reads it.
        pageRankings[page] = newOrder;
        Debug.Log(String.Format("New Order set for round {0}: {1}, numItems: {2}", page, newOrder, newOrder.Count));
    }

    private void MaybeEnableNextPage()
    {
        if (!isServer)
        {
            Debug.Log("EnableNewPage not called from SERVER!");
            return;
        }
        Debug.Log("MaybeEnableNextPage");
        // Advances at most one page per call.
        if (IsFinished(activePageID))
        {
            return;
        }
        if (IsNextPageReady())
        {
            OpenNextPage();
        }
        return;
    }

    public void OpenNextPage()
    {
        if (!isServer)
        {
            Debug.Log("OpenNextPage not called from SERVER!");
            return;
        }
        activePageID = (activePageID + 1);
        Debug.Log(String.Format("Page {0} now active!", activePageID));
    }
    #endregion

    #region Utilities
    /// <summary>
    /// The page argument is not consulted, so the answer applies to the whole session.
    /// </summary>
    public bool IsHyperswarmEnabled(int page)
    {
        return sessionSettings.aggregationMechanism == AggregationMechanism.hyperswarm;
    }
    #endregion

    #region Database Functions

    /// <summary>
    /// Returns the nearest earlier page with the same question ID, so a page aggregates data from
    /// the previous pass through its question. For example, with IDs 0,1,0,1, page 3 returns 1 and
    /// page 2 returns 0. A page with no earlier instance logs an error and falls back to page 0.
    /// </summary>
    public int FindLastInstanceOfQuestion(int page)
    {
        // get the question ID for this page
        int questionID = pageQuestionIDs[page];

        // work backwards until we find the previous page with the same question ID
        for (int i = page - 1; i >= 0; i--)
        {
            if (pageQuestionIDs[i] == questionID)
            {
                return i;
            }
        }

        Debug.LogError("Question Not Found");
        return 0;
    }

    #endregion
    #region Data Structure Conversions:
    public List<string> ConvertSyncListToList(SyncList<string> sList)
    {
        List<string> l = new List<string>();
        foreach (string e in sList)
        {
            l.Add(e);
        }
        return l; 
    }

    public List<int> ConvertSyncListToList(SyncList<int> iList)
    {
        List<int> l = new List<int>();
        foreach (int i in iList)
        {
            l.Add(i);
        }
        return l;
    }
    #endregion
    private void SaveGameStateInDatabase()
    {
        Debug.Log("Saving GameState in Database");
        // The response list is copied before it is handed over. The other lists are passed
        // directly.
        database.UploadGameState(questionResponses.ToList(), confidenceResponses, aggregationLog, sessionID);
    }

    private bool saveNextFrame;
}
