using UnityEngine;
using TMPro;

public class TimerController : MonoBehaviour
{
    public TMP_Text timerText;

    // Runs while set (Init) and not stopped; a paused timer keeps the seconds it had left
    private Timer timer;
    private float secondsLeft;
    private bool running;
    private bool paused;

    public void Init(float seconds, bool _paused)
    {
        secondsLeft = seconds;
        running = true;
        paused = _paused;
        timer = paused ? null : new Timer(secondsLeft);
        UpdateDisplay();
    }

    void Update()
    {
        if (running && !paused)
        {
            UpdateDisplay();
        }
    }

    /// <summary>
    /// True once a running, unpaused timer has run out. False before Init and after Stop.
    /// </summary>
    public bool IsFinished()
    {
        return running && !paused && timer.IsFinished();
    }

    public void Stop()
    {
        secondsLeft = GetSecondsLeft();
        running = false;
        timer = null;
    }

    public void Pause(bool _paused)
    {
        if (!running || paused == _paused)
        {
            return;
        }
        if (_paused)
        {
            secondsLeft = GetSecondsLeft();
            timer = null;
        }
        else
        {
            timer = new Timer(secondsLeft);
        }
        paused = _paused;
    }

    private float GetSecondsLeft()
    {
        if (timer == null)
        {
            return secondsLeft;
        }
        return Mathf.Max(0f, secondsLeft * (1f - timer.GetPercentComplete()));
    }

    public void UpdateDisplay()
    {
        int seconds = Mathf.CeilToInt(GetSecondsLeft());
        timerText.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
    }
}
