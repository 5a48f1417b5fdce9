/*
 * Static match state shared between scenes: round number, wins, life and time carried into the
 * next round, the stop flag and revival state. InitCombat resets everything for a new match.
 * WinPlayer and WinCPU count a win, advance the round and clear carried life and time so the next
 * round starts fresh. Events carry the end of combat and round messages to any subscriber.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class RoundManager
{
    /// <summary>
    /// While true, boxer input and movement, CPU attacks and the HideInStopMode objects are held
    /// back; it starts true.
    /// </summary>
    public static bool stop = true;
    public static readonly int maxRounds = 2;

    public static bool revival = false;

    public static int playerWins = 0;
    public static int cpuWins = 0;
    public static int currentRound = 1;
    /// <summary>
    /// Zero means no carried value, and BoxerController.InitLifes then starts from full life.
    /// </summary>
    public static int currentPlayerLife = 0;
    public static int currentCPULife = 0;
    public static System.TimeSpan currentTime = System.TimeSpan.Zero;

    public delegate void EventHandler();
    public delegate void EventHandlerStr(string s);

    public static event EventHandlerStr OnGetRoundMsg;
    public static event EventHandler OnEndCombat;

    public static void NotifyEndCombat()
    {
        if(OnEndCombat != null)
            OnEndCombat();
    }

    public static void SendRoundMsg(string msg)
    {
        if(OnGetRoundMsg != null)
            OnGetRoundMsg(msg);
    }

    public static void InitCombat()
    {
        playerWins = 0;
        cpuWins = 0;
        currentRound = 1;
        currentPlayerLife = 0;
        currentCPULife = 0;
        revival = false;
        RevivalTap.attempts = 0;
        currentTime = System.TimeSpan.Zero;
        stop = true;
    }

    public static void WinPlayer()
    {
        playerWins ++;
        currentRound ++;
        currentPlayerLife = 0;
        currentCPULife = 0;
        currentTime = System.TimeSpan.Zero;
    }

    public static void WinCPU()
    {
        cpuWins ++;
        currentRound ++;
        currentPlayerLife = 0;
        currentCPULife = 0;
        currentTime = System.TimeSpan.Zero;
    }
}
