/*
 * Runs the moderator's observer client. It connects as a network client and waits until the game
 * state object and the local Player exist. After that, each frame it rebuilds a list of question
 * detail views from the game state's page data. Moderator actions are forwarded to the server as
 * commands through the local Player, and each is skipped with a log message when the objects it
 * needs have not been found yet.
 */
using Mirror;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class ModeratorController : MonoBehaviour
{
    [Header("Object References")]
    public List<Question> questions;
    [Header("In Game References")]
    public GameStateInterface gameState;
    public DatabaseAccessor database;
    public Player player;
    [SerializeField]
    private User user;
    public NewNetworkManager network;
    public Transform listContentParent;
    public GameObject questionDetailViewPrefab;

    public TMP_Text subheader;
    [SerializeField]
    private List<QuestionDetailViewController> listElements;

    Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        network.StartClient();
        listElements = new List<QuestionDetailViewController>();
        user = new User();
        user.AssignUniqueID(null);
        user.username = "moderator-observer";
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Lookups run in stages, one per frame: game state first, then the local player. The
        // display updates only once both are found.
        if (gameState == null)
        {
            TryFindGameState();
        }
        else if (player == null)
        {
            try
            {
                // First throws when no local player exists yet; the catch only logs, and the
                // lookup is retried next frame.
                player = FindObjectsOfType<Player>().Where(element => element.isLocalPlayer).First();
            }
            catch
            {
                Debug.Log("Player not found");
            }
        }
        else
        {
            MaybeUpdateDisplay();
        }
    }

    public void TryFindGameState()
    {
        GameObject gameStateObject = GameObject.Find("GameStateInterface(Clone)");
        if (gameStateObject !=  null)
        {
            gameState = gameStateObject.GetComponent<GameStateInterface>();
        }
    }

    private void MaybeUpdateDisplay()
    {
        List<int> indicesToRemove = new List<int>();
        // Views beyond the page count are collected from the end backwards, so each RemoveAt
        // leaves the lower indices valid.
        for (int i = listElements.Count; i > gameState.pageSettings.Count; i--)
        {
            indicesToRemove.Add(i - 1);
        }
        foreach (var index in indicesToRemove)
        {
            // Destroy
            Destroy(listElements[index].gameObject);
            listElements.RemoveAt(index);
        }

        for (int i = 0; i < gameState.pageSettings.Count; i++)
        {
            if (listElements.Count <= i)
            {
                var g = Instantiate(questionDetailViewPrefab, listContentParent);
                listElements.Add(g.GetComponent<QuestionDetailViewController>());
            }

            // Question ID, round and page number are shown 1-based. A page is flagged once its
            // index is at or below activePageID.
            listElements[i].SetQuestionDetails(gameState.pageSettings[i].text, gameState.pageQuestionIDs[i] + 1,
                gameState.pageRounds[i] + 1, i + 1, gameState.responsesReceivedToPage[i], (gameState.activePageID >= i), gameState.pageSettings[i]);
        }

        int secondsOnline = 0;

        if (gameState.sessionID.Length > 0)
        {
            // The session ID is parsed as a file-time value, so the difference in 100-nanosecond
            // ticks divided by TicksPerSecond gives whole seconds.
            secondsOnline = (int)((System.DateTime.Now.ToFileTimeUtc() - long.Parse(gameState.sessionID)) / System.TimeSpan.TicksPerSecond);
        }

        // Only the last four characters of the session ID are shown, or all of it if it is
        // shorter.
        subheader.text = $"Session {gameState.sessionID.Substring(System.Math.Max(0, gameState.sessionID.Length - 4))} | Seconds Online: {secondsOnline} | Users Online: {gameState.numUsers - 1}";
    }

    public void ResetServer()
    {
        if (gameState == null || player == null)
        {
            Debug.Log("Gamestate not present; cannot reset server");
            return;
        }
        Debug.Log("Asking for server reset...");
        player.CmdResetServer();
    }

    /// <summary>
    /// Unlike the other commands, this one needs only the local player, not the game state.
    /// </summary>
    public void UploadQuestionSet(SessionSettings s)
    {
        if (player == null)
        {
            Debug.Log("PLAYER NOT FOUND");
            return;
        }
        Debug.Log("Uploading Question set...");
        player.CmdUploadQuestionSet(s);
    }

    public void OpenNextPage()
    {
        if (gameState == null || player == null)
        {
            Debug.Log("Gamestate not present; cannot open next page");
            return;
        }
        Debug.Log("Asking for server to open next page...");
        player.CmdOpenNextPage();
    }

    public void SwitchView()
    {
        animator.SetBool("MaximizeQuestions", !animator.GetBool("MaximizeQuestions"));
    }
}
