/*
 * Holds a user's session data: a random ID, login time and URL query string set by AssignUniqueID,
 * plus a short rolling log.
 */
using System.Collections.Generic;
using UnityEngine;
using Mirror;

[System.Serializable]
public class User
{
    public string username = "";
    public string uniqueID;
    public long loginTime;
    public List<string> logs = new List<string>();
    public string urlParams;
    public string ipAddress;

    public void AssignUniqueID(NetworkManager network=null)
    {
        uniqueID = Random.Range(int.MinValue, int.MaxValue).ToString();
        loginTime = System.DateTime.Now.ToFileTimeUtc();
        if (Application.absoluteURL.IndexOf("?") != -1)
        {
            // Keeps the text after the first '?' up to any second '?'.
            urlParams = Application.absoluteURL.Split("?"[0])[1];

        }
        else
        {
            urlParams = "";
        }
    }

    public void AddLog(string s)
    {
        // Drops the oldest entry before adding, so the list never holds more than 26.
        if (logs.Count > 25)
        {
            logs.RemoveAt(0);
        }
        logs.Add(s);
    }
}
