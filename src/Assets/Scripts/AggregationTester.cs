using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Mirror;

public class AggregationTester : MonoBehaviour
{
    // Number of virtual users to create
    [Header("Settings")]
    public int numUsers;
    public int timestepsBetweenRounds = 10;
    public int trials = 5;
    public int maxMovement = 2;

    // References to game elements for easier programmatic access
    [Header("Refs")]
    public NewNetworkManager n;

    [Header("Variables")]
    public List<User> users;

    public float bias;
    public float sq_bias;
    public int round;
    public List<float> biasList = new List<float>();
    public float biasMean;

    private GameStateInterface gameState;
    private Player player;

    // Start is called before the first frame update
    void Start()
    {
        FindGameState();
        ResetTrial();
    }

    void ResetTrial()
    {
        // Starting at -3 means three ticks of Update pass before the first submission at round 0.
        // Each tick is timestepsBetweenRounds frames. biasList is kept across trials, so it counts
        // the finished trials.
        round = -3;
        CreateUsers();
        MaybeResetGameState();
    }

    void MaybeResetGameState()
    {
        if (gameState != null)
        {
            gameState.SetQuestionQueue(gameState.pageQueue);
        }
    }

    void CreateUsers()
    {
        users = new List<User>();
        for (int i = 0; i < numUsers; i++)
        {
            User u = new User();
            u.AssignUniqueID();
            u.username = String.Format("Tester {0}", i);
            users.Add(u);
        }

        for (int i = 0; i < numUsers; i++)
        {
            Debug.Log(String.Format("Username {0}: {1}", i, users[i].username));
        }
    }

    void FindGameState(){
        Debug.Log("Searching For GameState");
        GameObject gameStateObject = GameObject.Find("GameStateInterface(Clone)");
        if(gameStateObject != null){
            gameState = gameStateObject.GetComponent<GameStateInterface>();
            Debug.Log("Found GameState");
        }
    }

    void FindPlayer(){
        Debug.Log("Searching For Player");
        Player[] foundPlayers = FindObjectsOfType<Player>(); 
        foreach (var player in foundPlayers)
        {
            if(player.isLocalPlayer){
                this.player = player;
                // The local player gets a fresh User and is marked inactive, so only the virtual
                // users below submit rankings.
                this.player.Networkuser = new User();
                this.player.inactive = true;
                Debug.Log("Found Player");
            }
        }
    }

    void SubmitData(){
        // Pending aggregation requests are handled before this round's submissions are logged.
        gameState.MaybeHandleAggregationRequests();
        foreach (User u in users)
        {
            int current_round = round;
            // pageSettings is indexed by round, so round must be a valid page index here.
            List<string> original_list = gameState.RandomizeOrder(gameState.pageSettings[current_round].objects, maxMovement);

            // If instead we're in a trial after the first round, we should actually look up through the aggregation log to get the
            // order of the second list. This prevents a lot of unnecessary complexity compared to trying to include second (and 3rd, fourth, etc.) lists
            // per user from the point we're initializing the user in and then calculating.
            if(round>0){
                // Uses the list this user was shown on this page. If no log entry exists, the
                // random order from pageSettings is kept.
                AggregationLogEntry previous_log = gameState.aggregationLog.Find(o => o.user.username == u.username && o.page == round);
                if(previous_log == null){
                    Debug.Log("Not Found");
                }
                else{
                    original_list = previous_log.shownList;
                }
            }
            


            List<string> rankings = gameState.RandomizeOrder(original_list, maxMovement);
            Debug.Log("Submitting Data");
            QuestionResponse resp = new QuestionResponse(
                current_round,
                u,
                rankings,
                original_list,
                original_list,
                new List<string>(),
                1
            );
            player.LogRankingMessage(resp);
        }
    }

    /// <summary>
    /// Mean of squared differences. For A = {0.5, 0.5} and B = {0.25, 0.75} this gives (0.0625 +
    /// 0.0625) / 2 = 0.0625. Empty arrays give 0/0, which is NaN.
    /// </summary>
    float CalcSquaredBiasFromArrays(float[] A, float[] B){
        // A mismatch is only logged, and the loop still indexes B by A's length.
        if(A.Length != B.Length){
            Debug.LogError(String.Format("Arrays not of the same length {0}!={1} ", A.Length, B.Length));
        }
        float mse = 0;

        for(int i=0; i<A.Length; i++){
            mse += Mathf.Pow(A[i]-B[i], 2);
        }
        return mse/(A.Length);
    }

    // Function which can calculate the bias, assuming the arrays are the same size
    float CalcBiasFromArrays(float[] A, float[] B){
        if(A.Length != B.Length){
            Debug.LogError(String.Format("Arrays not of the same length {0}!={1} ", A.Length, B.Length));
        }
        float tot_bias = 0;

        for(int i=0; i<A.Length; i++){
            tot_bias += Mathf.Abs(A[i]-B[i]);
        }
        // The sum is not averaged. The same example gives 0.25 + 0.25 = 0.5.
        return tot_bias;
    }

    // Get bias between two arrays, stored in a 2d array
    void GetBiasMeasurement(int page){
        // Compares what was received on page-1 with what was shown on page, so page must be at
        // least 1.
        float[] A = gameState.ArrayToFrequency(gameState.receivedRankCounter[page-1]);
        float[] B = gameState.ArrayToFrequency(gameState.shownRankCounter[page]);
        this.bias = CalcBiasFromArrays(A, B);
        this.sq_bias = CalcSquaredBiasFromArrays(A, B);
        

        this.biasList.Add(this.bias);
        
        // The mean is recomputed over every trial so far, not just this one.
        biasMean = 0;
        foreach(float i in biasList){
            biasMean += i;
        }
        biasMean/=this.biasList.Count;
        
    }

    // Update is called once per frame upon each paint refresh
    void Update()
    {
        if(gameState == null){
            FindGameState();
            return;
        }


        if(player == null){
            FindPlayer();
            return;
        }

        // Due to how the game is set up (automatically progresses to the next round after 2 rounds, if forcing progress we should submit data
        // faster than 2 rounds to make sure we don't immediately run out of rounds). We would want to make sure to at least wait long enough
        // to allow time for the server to receive the message for each submission
        if(this.round<2){
            // Advances once every timestepsBetweenRounds frames, so a value of 0 would divide by
            // zero.
            if(Time.frameCount % timestepsBetweenRounds == 0){
                round+=1;
                Debug.Log(String.Format("New Round: {0}", round));

                // Submit data for each user
                if(round >= 0){
                    SubmitData();
                }

                // After the first round, calculate bias from the previous round to measure how much changing the order impacted
                // the ordering of the list.
                if(round==1){ 
                    // Runs only at round 1, so each trial adds exactly one entry to biasList.
                    GetBiasMeasurement(round);
                    Debug.Log(String.Format("Calculated bias: {0}", this.bias));
                }
            }
        }

        // We've finished a trial
        else{
            // Trials repeat until biasList holds this.trials measurements.
            if(round >= 2 && biasList.Count < this.trials){
                ResetTrial();
            }
        }
        
    }
}
