/*
 * Each frame this compares Mirror's NetworkClient connection state with a cached flag, plays an
 * appear or disappear animation only when that state changes, and updates the status text. While
 * disconnected it calls StartClient whenever the reconnect timer has run out and no attempt is
 * already in progress. The first retry after a drop comes after 0.25 seconds, and later retries
 * come every secondsBetweenConnectionAttempts.
 */
using Mirror;
using System;
using UnityEngine;
using TMPro;

public class ConnectionStatusController : MonoBehaviour
{
    public float secondsBetweenConnectionAttempts;

    [SerializeField]
    private Timer timeToReconnect;

    [SerializeField]
    private bool connected = false;

    private Animation animation;
    private TMP_Text statusText;


    // Start is called before the first frame update
    void Start()
    {
        animation = GetComponent<Animation>();
        statusText = GetComponentInChildren<TMP_Text>();
        // connected starts false, so a client that is not connected at startup makes its first
        // reconnect attempt once these 5 seconds pass.
        timeToReconnect = new Timer(5);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateConnectionStatus();

        if(!connected && timeToReconnect != null){
            MaybeReconnect();
        }

        UpdateStatusText();
    }

    bool IsConnectedToServer(){
        return NetworkClient.isConnected;
    }

    bool IsConnectingToServer(){
        return NetworkClient.isConnecting;
    }

    /// <summary>
    /// Only an edge between the flag and the live state triggers a handler, so each animation plays
    /// once per change rather than every frame.
    /// </summary>
    void UpdateConnectionStatus(){
        if(IsConnectedToServer() && !connected){
            OnConnect();
        } else if(!IsConnectedToServer() && connected){
            OnDisconnect();
        }
    }

    void OnConnect(){
        Debug.Log("Spawning Scene Objects in Connection Status Controller");
        connected = true;
        animation.Play("Connection Status Disappear");
    }

    void OnDisconnect(){
        connected = false;
        animation.Play("Connection Status Appear");
        // A short timer makes the first retry come almost at once after a drop.
        timeToReconnect = new Timer(0.25f);
    }

    void MaybeReconnect(){
        // Skipping while a connection is in progress keeps a second StartClient from being started
        // over one already running. The timer is replaced before Reconnect, so the next try waits
        // the full interval.
        if(timeToReconnect.IsFinished() && !IsConnectingToServer()){
            timeToReconnect = new Timer(secondsBetweenConnectionAttempts);
            Reconnect();
        }
    }

    void Reconnect(){
        NetworkManager.singleton.StartClient();
    }

    void UpdateStatusText(){
        if(connected){
            statusText.text = "Reconnected Successsfully!";
        }else if(IsConnectingToServer()){
            statusText.text = "Reconnecting...";
        }else{
            if(timeToReconnect == null){
                return;
            }
            // The cast truncates, so 2.7 seconds remaining shows as 2.
            statusText.text = String.Format("You've been disconnected!\nTrying to reconnect in {0} seconds...", (int)timeToReconnect.GetSecondsRemaining());
        }
    }
}
