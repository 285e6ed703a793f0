/*
 * Measures elapsed game time from construction against a fixed duration; the percentage keeps
 * rising past 1 after the duration ends.
 */
using UnityEngine;

public class Timer
{
	private float startTime;
	private float numSeconds;
	public Timer(float _seconds)
	{
		startTime = Time.time;
		numSeconds = _seconds;
	}

	public float GetPercentComplete()
	{
		return (Time.time - startTime) / numSeconds;
	}

	public float GetSecondsRemaining()
	{
		return numSeconds - (Time.time - startTime);
	}

	public bool IsFinished()
	{
		return (Time.time - startTime) > numSeconds;
	}
}
