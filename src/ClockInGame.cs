/*
 * Countdown timer. Awake takes the round's remaining time from RoundManager, or the inspector
 * minutes and seconds when none is stored, and marks the start time. Each Update derives the
 * elapsed whole seconds from Time.time, sets timeLeft, and raises OnFinishWait once when the time
 * runs out. Setting savedTime, directly or through RestartTime, restarts the count and re-arms the
 * event; the two bools act as inspector switches for logging and restarting.
 */
using UnityEngine;
using System;

public class ClockInGame : MonoBehaviour
{
    private int hours;
    public int mins;
    public int secs;
    public bool getCurrentTime;
    public bool restartTime;
    
    public delegate void EventHandler();

    public event EventHandler OnFinishWait;

    private float savedTimeR;
    public TimeSpan totalTime;
    
    public float savedTime
    {
        get{ return savedTimeR;}
        set
        {
            savedTimeR = value;
            // Re-arms the finish event so a restarted timer can fire again.
            notified = false;
        }
    }

    public TimeSpan timeLeft;

    private bool notified = false;

    public void NotifyFinishWait()
    {
        if(OnFinishWait != null)
            OnFinishWait();
    }

    private void Awake() 
    {      
        // A nonzero stored time resumes a round part-way, while TimeSpan.Zero means starting from
        // the configured mins and secs.
        totalTime = RoundManager.currentTime != TimeSpan.Zero? RoundManager.currentTime : new TimeSpan(hours, mins, secs);
        savedTime = Time.time;
    }

    private void Update() 
    {
        if(getCurrentTime)
        {
            getCurrentTime = false;
            Debug.Log(GetCurrentTime(true));
        }

        if(restartTime)
        {
            restartTime = false;
            RestartTime();
        }

        // Elapsed time is rounded to whole seconds: 61.6 s becomes 62, so a 1:30 total leaves
        // 0:28.
        TimeSpan timeElapsed = new TimeSpan(0, 0, Convert.ToInt32(Time.time - savedTime));

        // The test is strictly greater, so at exactly the total timeLeft reaches zero through the
        // subtraction and the event fires a second later.
        if(timeElapsed > totalTime)
        {
            timeLeft = TimeSpan.Zero;
            if(!notified)
            {
                NotifyFinishWait();
                notified = true;
            }
        }
        else
        {
            timeLeft = totalTime.Subtract(timeElapsed);
        }
    }

    public string GetCurrentTime(bool textResult = false)
    {
        string result = string.Empty;
        TimeSpan now = new TimeSpan(timeLeft.Days, timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);

        if(textResult)
        {
            // The text form skips zero minutes: 1:05 gives "1mins 5secs " and 0:00 gives "0 secs".
            result += now.Minutes > 0 ? now.Minutes + "mins " : string.Empty;
            result += now.Seconds > 0 ? now.Seconds + "secs " : "0 secs";
        }
        else
        {
            // The clock form pads each field to two digits, so 0:05 becomes 00:05; hours and days
            // are dropped.
            string min = now.Minutes.ToString().Length < 2 ? "0" + now.Minutes.ToString() : now.Minutes.ToString();    
            string sec = now.Seconds.ToString().Length < 2 ? "0" + now.Seconds.ToString() : now.Seconds.ToString();    
            result = min + ":" + sec;
        }

        return result;
    }

    public void RestartTime()
    {
        savedTime = Time.time;
    }
}
