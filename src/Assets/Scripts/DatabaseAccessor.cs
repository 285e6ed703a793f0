/*
 * Holds client and server state and exchanges data with Firebase and an HTTP question source. Init
 * waits until the shared FirebaseAPI singleton is ready, stores it, and then fetches the
 * question-set JSON in a coroutine. SetQuestionSet parses that JSON into qSet and selects the
 * first question. On the server it also hands a PageQueue to the GameStateInterface object. Once
 * hasLoggedUsername is set, Update writes the user record to Firebase about once per check-in
 * interval. UploadGameState stores the session settings, responses and aggregation log under one
 * session ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Firestore;
using Tamarin.FirebaseX;
using Tamarin.Common;
using Newtonsoft.Json;
using UnityEngine.Networking;
using Mirror;

/*
Stores state for server and client and manages Firebase interaction:
    -Questions are pulled from the database
    -User check-ins are saved to Firebase
    -Session settings, responses and aggregation logs are saved to Firebase per session
 */



public class DatabaseAccessor : NetworkBehaviour
{
    #region Variables
    public User user;

    // Wait until we can pull from database (retreive questions and perform security measures if we have to)
    public bool hasLoggedUsername;
    public bool ready;

    // Firebase Database Classes
    public FirebaseAPI firebase;
    // List of topics for things
    public List<string> items;
    public List<Question> questions;
    private int questionID;
    public Question currentQuestion;

    [SerializeField]
    private bool isModerator;

    /// <summary>
    /// SetQuestionSet replaces this object entirely when the question JSON arrives, and
    /// UploadGameState writes whatever qSet holds at the time it is called.
    /// </summary>
    public SessionSettings qSet = new SessionSettings();

    public string questionSetURL = @"https://questions-db.example/questionSet.json";

    FixedTimeCheckIn fixedCheckIn = new FixedTimeCheckIn();

    #endregion

    #region Init Code
    public void Init()
    {
        Debug.Log("Starting Database");
        ConnectToFirebase();

        // DontDestroyOnLoad keeps this object, with its stored user and questions, alive across
        // scene loads.
        DontDestroyOnLoad(this);
    }

    private void Update()
    {
        // Check-ins begin only after a username has been logged, and Reset restarts the timing
        // window after each write so writes stay spaced out.
        if (fixedCheckIn.ShouldCheckIn() && hasLoggedUsername)
        {
            UpdateUserInFirebase();
            fixedCheckIn.Reset();
        }
    }


    async void ConnectToFirebase()
    {
        // Execution continues only after the singleton reports ready, so this method does not
        // assign firebase before then.
        await Waiter.Until(() => Singleton<FirebaseAPI>.Instance.ready);
        {
            this.firebase = Singleton<FirebaseAPI>.Instance;
            Debug.Log("FIREBASE INITIALIZED EVENT");
            try
            {
                // Download errors are reported by GetRequest's own log calls and do not reach this
                // catch block.
                GetQuestionSet();
            } catch { 
                Debug.LogError("Error Getting Questions");
            }
        }
    }
    #endregion

    #region Firebase Querying 

    public async void UpdateUserInFirebase()
    {

       // The user object is written to users/<username>, so each check-in overwrites the same
       // record.
       await firebase.database.SetRawAsync(string.Format("users/{0}", user.username), user);
    }

    /* FirebaseAPI wrappers */
    public bool UploadQuestionSet(SessionSettings questionSet)
    {
        
        // The JSON string is built only for the log line; the SessionSettings object itself is
        // what gets passed to SetRawAsync at questionSet/.
        var json = JsonUtility.ToJson(questionSet);
        
        Debug.Log("Adding question object data: " + json);

        firebase.database.SetRawAsync("questionSet/", questionSet);
        Debug.Log("Pushed");
        return true;
    }

    public async void UploadGameState(List<QuestionResponse> qResponses, List<ConfidenceResponse> confResponses, List<AggregationLogEntry> aggregationLog, string sessionID)
    {
        Debug.Log("Adding Game State Backup: " + sessionID);

        // The four writes run in order under Sessions/<sessionID>, and each waits for the previous
        // one; the Session entry holds the current qSet.
        await firebase.database.SetRawAsync($"Sessions/{sessionID}/Session/", qSet);

        // Your normal correctness data
        await firebase.database.SetRawAsync($"Sessions/{sessionID}/QuestionResponses/", qResponses);
        // Confidence used before response recv data
        await firebase.database.SetRawAsync($"Sessions/{sessionID}/ConfidenceResponses/", confResponses);

        await firebase.database.SetRawAsync($"Sessions/{sessionID}/AggregationLog/", aggregationLog);

        Debug.Log("GameState Save Success!");
    }
    #endregion
    #region HTTPS Queries
    IEnumerator GetRequest(string uri, System.Action<string> callback)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();

            // The last URI segment labels the log lines; for a URI ending in /a/b.json, the label
            // is b.json.
            string[] pages = uri.Split('/');
            int page = pages.Length - 1;

            switch (webRequest.result)
            {
                case UnityWebRequest.Result.ConnectionError:
                case UnityWebRequest.Result.DataProcessingError:
                    Debug.LogError(pages[page] + ": Error: " + webRequest.error);
                    break;
                case UnityWebRequest.Result.ProtocolError:
                    Debug.LogError(pages[page] + ": HTTP Error: " + webRequest.error);
                    break;
                case UnityWebRequest.Result.Success:
                    Debug.Log(pages[page] + ":\nReceived: " + webRequest.downloadHandler.text);
                    // The callback runs only on Success; for every error result it is never
                    // called, so SetQuestionSet never sees a failed download.
                    callback(webRequest.downloadHandler.text);

                    break;
            }
        }
    }

    void MirrorProcessed() { }


    void SetQuestionSet(string result)
    {
        Debug.Log("Received Questions: " + result);
        qSet = JsonConvert.DeserializeObject<SessionSettings>(result);
        Debug.Log($"Received Q set: {qSet.questions.Count} questions");

        PageQueue pages = new PageQueue(qSet);

        // questionID is reset to 0, so currentQuestion is always the first entry of the newly
        // loaded set, which means the set needs at least one question.
        questionID = 0;
        currentQuestion = qSet.questions[questionID];
        Debug.Log($"Loaded Question: {currentQuestion}");
        // Only the server pushes the PageQueue, and it finds the target by the spawned object's
        // name "GameStateInterface(Clone)".
        if (isServer)
        {
            Debug.Log("Trying to set question queue");
            GameObject.Find("GameStateInterface(Clone)").GetComponent<GameStateInterface>().SetQuestionQueue(pages);

            Debug.Log("Set Question in GameStateInterface");
        }
    }

    public async void GetQuestionSet()
    {
        // The fetch starts as a coroutine and this method returns at once; the questions arrive
        // later through SetQuestionSet.
        StartCoroutine(GetRequest(questionSetURL, SetQuestionSet));
    }

    #endregion
}
