/*
 * Throttles periodic work: ShouldCheckIn returns true once more than secondsToCheckIn seconds
 * (default one) of UTC time have passed since the last Reset or construction.
 */
using UnityEngine;
using System;


public class FixedTimeCheckIn
{
    public DateTime lastCheckIn;
    public float secondsToCheckIn = 1f;

    public FixedTimeCheckIn() {
        lastCheckIn = DateTime.UtcNow;
    }

    public bool ShouldCheckIn() {
        return (DateTime.UtcNow - lastCheckIn).TotalSeconds > secondsToCheckIn;
    }

    public void Reset() {
        lastCheckIn = DateTime.UtcNow;
    }
}
