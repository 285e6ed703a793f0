using System.Collections.Generic;
using Mirror;
using UnityEngine;

/*
The networked object of one participant (or the moderator):
    -on the client that owns it: makes the participant's User and starts the FlipChart
    -sends rankings and confidence answers to the server through the Messager beside it
    -receives the aggregated ranking of the next round and the client's IP from the server
    -lets the moderator reset the server, open the next page and upload a question set
 */
public class Player : NetworkBehaviour
{
    #region Variables
    [SyncVar] public User user;

    // An inactive player (AggregationTester's) sends rankings but does not show the ones it receives
    public bool inactive;

    private Messager messager;
    private DatabaseAccessor database;
    private GameStateInterface gameState;

    // The property Mirror's weaver generates for the SyncVar
    public User Networkuser
    {
        get { return user; }
        set { user = value; }
    }
    #endregion

    #region Init Code
    public override void OnStartLocalPlayer()
    {
        base.OnStartLocalPlayer();
        Debug.Log("Starting local player");

        user.AssignUniqueID(NetworkManager.singleton);
        if (user.username == "")
        {
            user.username = user.uniqueID;
        }
        Debug.Log($"Local player user: {user.username}");

        // Hand the user to the database so that its check-ins run
        if (FindDatabase() != null)
        {
            database.user = user;
            database.hasLoggedUsername = true;
        }
        else
        {
            Debug.Log("DatabaseAccessor not found; user check-ins are off");
        }

        if (FindGameState() != null)
        {
            gameState.localPlayer = this;
        }

        FlipChartController flipChart = FindObjectOfType<FlipChartController>();
        if (flipChart != null)
        {
            Debug.Log("Starting FlipChart");
            flipChart.Init();
            flipChart.SetupPlayerReference(this);
            flipChart.LoadStart();
        }
    }

    private Messager GetMessager()
    {
        if (messager == null)
        {
            messager = GetComponent<Messager>();
        }
        return messager;
    }

    private DatabaseAccessor FindDatabase()
    {
        if (database == null)
        {
            GameObject databaseObject = GameObject.Find("DatabaseAccessor(Clone)");
            if (databaseObject != null)
            {
                database = databaseObject.GetComponent<DatabaseAccessor>();
            }
        }
        return database;
    }

    private GameStateInterface FindGameState()
    {
        if (gameState == null)
        {
            gameState = GameStateInterface.instance;
        }
        if (gameState == null)
        {
            GameObject gameStateObject = GameObject.Find("GameStateInterface(Clone)");
            if (gameStateObject != null)
            {
                gameState = gameStateObject.GetComponent<GameStateInterface>();
            }
        }
        return gameState;
    }
    #endregion

    #region Client to Server
    public void LogRankingMessage(QuestionResponse qResponse)
    {
        Debug.Log($"Logging ranking for page {qResponse.page}");
        GetMessager().SendRanking(qResponse);
    }

    public void LogConfidenceMessage(ConfidenceResponse cResponse)
    {
        Debug.Log($"Logging confidence for page {cResponse.page}");
        GetMessager().SendConfidence(cResponse.responses, cResponse.user, cResponse.page);
    }

    [Command]
    public void CmdResetServer()
    {
        FindGameState().ResetServer();
    }

    [Command]
    public void CmdOpenNextPage()
    {
        FindGameState().OpenNextPage();
    }

    [Command]
    public void CmdUploadQuestionSet(SessionSettings questionSet)
    {
        FindDatabase().UploadQuestionSet(questionSet);
    }
    #endregion

    #region Server to Client
    [TargetRpc]
    public void TargetHandleAggregatedRanking(List<string> ranking, int page)
    {
        Debug.Log($"Received aggregated ranking for page {page}");
        if (inactive)
        {
            return;
        }
        if (FlipChartController.instance == null)
        {
            Debug.Log("No FlipChart to show the aggregated ranking");
            return;
        }
        FlipChartController.instance.SetNewPageOrder(ranking, page);
    }

    [TargetRpc]
    public void TargetLogIP(string ipAddress)
    {
        user.ipAddress = ipAddress;
    }
    #endregion
}
