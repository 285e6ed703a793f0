/*
 * Defines three Mirror network message structs and sends each one from the client through
 * NetworkClient.Send, writing a console log after every send. Each Send method wraps its arguments
 * in a new message value and sends it at once, so the send methods keep no state between calls.
 */
using System.Collections.Generic;
using Mirror;
using UnityEngine;

public class Messager : MonoBehaviour
{
    #region messages
    // Create a message type.   Can contain all the details that you want.
    public struct UserLoginMessage : NetworkMessage
    {
        public User user;
    }

    public struct RankingMessage : NetworkMessage
    {
        public QuestionResponse qResponse;
    }

    public struct ConfidenceMessage : NetworkMessage
    {
        public List<float> confidence;
        public User user;
        public int round;
    }
    #endregion


    GameStateInterface gameState;

    #region Send
    public void SendUserLogin(User u)
    {
        UserLoginMessage msg = new UserLoginMessage(){user = u};
        NetworkClient.Send(msg);
        // The struct has no ToString override, so this log prints its type name, not the user or
        // field values.
        Debug.Log($"UserLogin sent: {msg}");
    }

    public void SendRanking(QuestionResponse qR)
    {
        RankingMessage msg = new RankingMessage() { qResponse = qR };
        NetworkClient.Send(msg);
        Debug.Log($"RankingMessage sent: {msg}");
    }

    public void SendConfidence(List<float> _confidence, User user, int round)
    {
        ConfidenceMessage msg = new ConfidenceMessage() { confidence = _confidence, user = user, round = round};
        NetworkClient.Send(msg);
        Debug.Log($"ConfidenceMessage sent: {msg}");
    }
    #endregion
}
