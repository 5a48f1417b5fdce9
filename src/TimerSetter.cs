/*
 * Shows the clock's remaining seconds as text each frame while the round runs, and logs a time-out
 * when the clock finishes unless the round is already stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerSetter : MonoBehaviour
{
    Text myText;
    ClockInGame clock;

    #region Monobehaviour
    void OnEnable()
    {
        clock.OnFinishWait += TimeOut;
    }

    void OnDisable()
    {
        clock.OnFinishWait -= TimeOut;
    }

    void Awake()
    {
        myText = GetComponent<Text>();
        // Awake runs before OnEnable, so clock is set before the subscription in OnEnable.
        clock = GetComponent<ClockInGame>();
    }

    void Update()
    {
        if (clock.timeLeft < System.TimeSpan.Zero || RoundManager.stop)
        {
            return;
        }

        myText.text = clock.timeLeft.TotalSeconds.ToString();
    }
    #endregion

    void TimeOut()
    {
        if(RoundManager.stop)
        {
            return;
        }

        Debug.Log("TIME OUT");
    }
}
