using System;
using UnityEngine;

public class ClockManager : MonoBehaviour {

	public delegate void EventHandler();
	
    /// <summary>
    /// Also the PlayerPrefs key for the start time and, prefixed with "notified", for the notified
    /// flag, so clocks with the same name share state.
    /// </summary>
    public string clockName = string.Empty;
    public int hours = 0;
    public int mins = 0;
    public int secs = 0;

    public bool getCurrentTime = false;
    public bool getTotalTime = false;
    public bool getStartedTime = false;
    public bool getNotifiedState = false;
    public bool restartTime = false;

	public event EventHandler OnFinishWait;
	public event EventHandler OnRestart;
    public TimeSpan totalTime;
    public TimeSpan timeLeft;
    /// <summary>
    /// With no saved value, the first read stores now, so a new clock starts counting from its
    /// first Update; the value is written with DateTime.ToString and read back with DateTime.Parse.
    /// </summary>
    public DateTime startedTime {
        get {
            if (PlayerPrefs.GetString(clockName,"nodate") == "nodate")
                PlayerPrefs.SetString(clockName, DateTime.Now.ToString());
            
            return DateTime.Parse(PlayerPrefs.GetString(clockName,"nodate"));
        }
        set {
            PlayerPrefs.SetString(clockName, value.ToString());
        }
    }
    public bool notified
    {
        get {
            return PlayerPrefs.GetInt("notified"+clockName, 0) != 0;
        }
        set {
            PlayerPrefs.SetInt("notified"+clockName, value ? 1 : 0);
        }
    }

	void NotifyRestart() {
		if (OnRestart != null)
			OnRestart();
	}

	void NotifyFinishWait() {
		if (OnFinishWait != null)
			OnFinishWait();
	}

	void Start () {
        // Keeps a total already set through SetTotalTime before Start; otherwise builds it from
        // hours, mins and secs.
        if (totalTime <= TimeSpan.Zero)
            totalTime = new TimeSpan(hours,mins,secs);
	}

    void Update(){
        if (getCurrentTime)
        {
            getCurrentTime = false;
            Debug.Log(GetCurrentTime(true));
        }
        if (getTotalTime)
        {
            getTotalTime = false;
            Debug.Log(totalTime);
        }
        if (getStartedTime)
        {
            getStartedTime = false;
            Debug.Log(startedTime.ToString());
        }
        if (getNotifiedState)
        {
            getNotifiedState = false;
            Debug.Log(notified.ToString());
        }
        if (restartTime)
        {
            restartTime = false;
            RestartTime();
        }

        // Despite the name, this is the time elapsed since the start.
        TimeSpan timeRemained = DateTime.Now.Subtract(startedTime);

        // Example: with a 10-minute total and a start 12 minutes ago, elapsed exceeds the total,
        // so timeLeft becomes zero and OnFinishWait fires unless it was already notified.
        if (timeRemained > totalTime){
            timeLeft = TimeSpan.Zero;
            if(!notified)
			{
				NotifyFinishWait();
                notified = true;
            }
        }
        else{
            timeLeft = totalTime.Subtract(timeRemained);
            // Reached when a finished clock has been moved forward again, e.g. by startedTime
            // being reset.
            if (notified){
				NotifyRestart();
				notified = false;
            }
        }

    }

    public string GetCurrentTime(bool textResult = false){
        string time = string.Empty;
        // Drops milliseconds so both formats show whole seconds.
        TimeSpan formatedTime = new TimeSpan(timeLeft.Days,timeLeft.Hours,timeLeft.Minutes,timeLeft.Seconds);

        // The text form omits zero hours and minutes and ignores days: 1h 5m 3s gives "1h 5mins
        // 3secs ", while zero seconds ends in "0 secs".
        if (textResult) {
            time += formatedTime.Hours > 0 ? formatedTime.Hours+"h " : string.Empty;
            time += formatedTime.Minutes > 0 ? formatedTime.Minutes+"mins " : string.Empty;
            time += formatedTime.Seconds > 0 ? formatedTime.Seconds+"secs " : "0 secs" ;
            return time;
        }
        
        // Days are folded into hours, so 1 day 2h 3m 4s gives "26:03:04"; with no hours the result
        // shortens to "03:04".
        string hs = (formatedTime.Hours + (formatedTime.Days * 24)).ToString().Length < 2 ? "0" + (formatedTime.Hours + (formatedTime.Days * 24)).ToString() : (formatedTime.Hours + (formatedTime.Days * 24)).ToString();
        string ms = formatedTime.Minutes.ToString().Length < 2 ? "0" + formatedTime.Minutes.ToString() : formatedTime.Minutes.ToString();
        string ss = formatedTime.Seconds.ToString().Length < 2 ? "0" + formatedTime.Seconds.ToString() : formatedTime.Seconds.ToString();

        time = (hs != ("00")) ? hs+":"+ms+":"+ss : ms +":"+ ss;
        return time;
    }

    /// <summary>
    /// Rebuilds totalTime from the stored hours, mins and secs, which SetTotalTime also updates,
    /// then starts a new wait from now and raises OnRestart directly.
    /// </summary>
    public void RestartTime(){
        SetTotalTime(hours,mins,secs);
        startedTime = DateTime.Now;
        notified = false;
		NotifyRestart();
	}

    public void SetTotalTime(int _hours = 0, int _mins = 0, int _secs = 0){
        hours = _hours;
        mins = _mins;
        secs = _secs;

        totalTime = new TimeSpan(hours,mins,secs);
    }

    /// <summary>
    /// True while counting down; false once the wait has run out, and before the first Update has
    /// computed timeLeft.
    /// </summary>
    public bool IsWorking(){
        return timeLeft > TimeSpan.Zero;
    }
}
