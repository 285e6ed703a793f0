using UnityEngine;
using System;


public class FixedTimeCheckIn
{
    public System.DateTime lastCheckIn;
    public float secondsToCheckIn = 1f;

    public FixedTimeCheckIn() {
        lastCheckIn = System.DateTime.UtcNow;
    }

    public bool ShouldCheckIn() {
        return (DateTime.UtcNow - lastCheckIn).TotalSeconds > secondsToCheckIn;
    }

    public void Reset() {
        lastCheckIn = System.DateTime.UtcNow;
    }
}
