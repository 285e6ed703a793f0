using UnityEngine;
using TMPro;

public class WaitScreenController : MonoBehaviour
{
    public TMP_Text waitText;
    private GameStateInterface gameState;

    public void SetActive(bool active, GameStateInterface _gameState)
    {
        gameState = _gameState;
        gameObject.SetActive(active);
    }

    // Update is called once per frame
    void Update()
    {
        // Keep the count current while responses arrive (the same count FlipChartController shows on entering)
        if (gameState != null)
        {
            int numResponsesToNextPage = gameState.GetNumResponsesToPage(gameState.activePageID + 1);
            UpdateWaitScreenText(gameState.minResponsesToNextRound - numResponsesToNextPage, gameState.minResponsesToNextRound);
        }
    }

    public void UpdateWaitScreenText(int stillNeeded, int perRound)
    {
        stillNeeded = Mathf.Max(0, stillNeeded);
        waitText.text = string.Format("Waiting for other participants...\n{0} more {1} needed ({2} per round)",
            stillNeeded, stillNeeded == 1 ? "response" : "responses", perRound);
    }
}
