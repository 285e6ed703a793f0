/*
 * When the end notice is enabled, it sets a thank-you message. In asynchronous sessions it adds a
 * completion code formed from the hash of today's date, split into two groups of three digits, so
 * every player on the same day is shown the same code.
 */
using UnityEngine;
using TMPro;
using System;

public class EndNoticeController : MonoBehaviour
{
    public GameStateInterface gameState;
    public TMP_Text notice;

    private void OnEnable(){
        gameState = GameObject.Find("GameStateInterface(Clone)").GetComponent<GameStateInterface>();
        notice.text = "Your answers have been recorded.\nThank you for participating!";
        if(gameState.sessionSettings.asnychronous){
            string seed = ((uint)DateTime.Today.GetHashCode()).ToString();
            seed = seed.Substring(0, 3) + "-" + seed.Substring(3, 3);
            notice.text += "\n\nIf you need a completion code for this session, use: " + seed;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
