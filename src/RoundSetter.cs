/*
 * Runs a boxing match round by round, using RoundManager's static fields as the state that
 * survives each scene reload. On start it either announces a round and then starts the fight, or
 * resumes straight into the fight. It reacts to a KO, the clock running out and rewarded-ad
 * results. After each result it updates the win toggles, then reloads the active scene for the
 * next round or passes an award code to GuiManager. A revival writes the restored lives and the
 * remaining time into RoundManager before that reload.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class RoundSetter : MonoBehaviour
{
    public BoxerController player;
    public BoxerController cpu;
    public ClockInGame clock;                       // Clock reference

    [Header("UI References")]
    public GameObject revivalPanel;
    public GameObject revivalRewardPanel;
    public List<Toggle> playerBalls;
    public List<Toggle> cpuBalls;

    [Header("Setup")]
    public float delay = 2.0f;                  // Initial delay

    #region Monobehaviour
    /// <summary>
    /// The handlers are static events, and NextRound reloads the scene, so OnDisable must remove
    /// each one to keep a destroyed instance from being called.
    /// </summary>
    void OnEnable()
    {
        SetBalls();
        RoundManager.OnEndCombat += CheckEndRound;
        clock.OnFinishWait += CheckEndTime;
        Adman.OnGetReward += GetRevivalFull;
        EasyMobile.Advertising.RewardedAdSkipped += RewardedAdSkipped;
    }

    void OnDisable()
    {
        RoundManager.OnEndCombat -= CheckEndRound;
        clock.OnFinishWait -= CheckEndTime;
        Adman.OnGetReward -= GetRevivalFull;
        EasyMobile.Advertising.RewardedAdSkipped -= RewardedAdSkipped;
    }

    void Start()
    {
        InitRound();
    }
    #endregion

    #region Rounds
    void InitRound()
    {
        // Both stored lives are zero for a fresh round; nonzero values, as the revival methods
        // store them, skip the round announcement.
        if (RoundManager.currentPlayerLife == 0 && RoundManager.currentCPULife == 0)
        {
            // Invoke looks methods up by string, so renaming SetRound, SetFight, ShowRevival,
            // NextRound or SetEnd breaks these calls without a compile error.
            Invoke("SetRound", 0.25f);
        }
        else
        {
            Invoke("SetFight", 0.25f);
        }
    }

    void SetRound()
    {
        // With maxRounds 2, playerWins 1 and cpuWins 1, both sides need one more win, so the
        // message is "FINAL ROUND".
        if (RoundManager.maxRounds - RoundManager.playerWins == 1 && RoundManager.maxRounds - RoundManager.cpuWins == 1)
        {
            RoundManager.SendRoundMsg("FINAL ROUND");
        }
        else
        {
            RoundManager.SendRoundMsg("ROUND " + RoundManager.currentRound);
        }

        AudioRounds.PlayRound.Invoke(RoundManager.currentRound);

        Invoke("SetFight", delay);
    }

    void SetFight()
    {
        RoundManager.SendRoundMsg("FIGHT");
        RoundManager.stop = false;
        AudioRounds.PlayFight.Invoke();
    }

    void SetKO()
    {
        RoundManager.SendRoundMsg("KO");
        RoundManager.stop = true;
    }

    void SetTimeOut()
    {
        RoundManager.SendRoundMsg("TIME OUT");
        RoundManager.stop = true;
    }

    void NextRound()
    {
        var sceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(sceneName);
    }

    public void SetEnd()
    {
        // Code 4 covers every case not matched below, including a CPU match win. For example,
        // maxRounds 2, playerWins 2, cpuWins 1 and no revival gives 2.
        var showAward = 4;

        if (RoundManager.playerWins >= RoundManager.maxRounds && RoundManager.cpuWins <= 0)
        {
            showAward = 1;
        }
        else if (RoundManager.playerWins >= RoundManager.maxRounds && RoundManager.cpuWins.Equals(1) && !RoundManager.revival)
        {
            showAward = 2;
        }
        else if (RoundManager.playerWins >= RoundManager.maxRounds && RoundManager.cpuWins.Equals(1) && RoundManager.revival)
        {
            showAward = 3;
        }

        // Set Scenes
        GuiManager.EndGame(showAward);
    }
    #endregion

    void ShowRevival()
    {
        revivalPanel.SetActive(true);
    }

    void CheckEndRound()
    {
        SetKO();

        // Runs only while neither side has reached maxRounds. If both lives are at zero, no branch
        // matches and no result is recorded.
        if (RoundManager.playerWins < RoundManager.maxRounds && RoundManager.cpuWins < RoundManager.maxRounds)
        {
            if (player.currentLife > 0 && cpu.currentLife <= 0)
            {
                WinPlayer();
            }
            else if (cpu.currentLife > 0 && player.currentLife <= 0)
            {
                Invoke("ShowRevival", 1.0f);
            }
        }
    }

    void CheckEndTime()
    {
        // A side with no life left ended the round by KO through CheckEndRound, so time-out
        // judging is skipped.
        if(player.currentLife <= 0 || cpu.currentLife <= 0)
        {
            return;
        }

        SetTimeOut();

        // TERMINA EL TIEMPO. GANA DEL QUE TENGA MAS PORCENTAJE DE VIDA
        if ((float)player.currentLife / player.life >= (float)cpu.currentLife / cpu.life)
        {
            WinPlayer();
        }
        else
        {
            WinCPU();
        }
    }

    public void ShowRevivalRewardPopUp()
    {
        revivalRewardPanel.SetActive(true);
    }

    public void ShowRewardedAd()
    {
        AnalyticsManager.instance.SendEvent("VideoReward", "KORefillLife", string.Empty, -1);

        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            return;
        }
        Adman.instance.ShowRewardedAd();
    }

    public void GetRevivalFull()
    {
        RoundManager.revival = true;
        RoundManager.currentPlayerLife = player.life;
        // The CPU gains 5% of its maximum life, for example 10 when cpu.life is 200.
        RoundManager.currentCPULife = cpu.currentLife + Convert.ToInt32(cpu.life * 0.05f);

        RoundManager.currentTime = clock.timeLeft;

        LoadNext();
    }

    // Revival Get (25% life, divided by the revival attempts)
    public void GetRevival()
    {
        RoundManager.revival = true;
        
        // With life 100 and attempts 2, 0.125 × 100 = 12.5, and Convert.ToInt32 rounds half to
        // even, giving 12.
        RoundManager.currentPlayerLife = Convert.ToInt32(player.life * (0.25f / Mathf.Floor(RevivalTap.attempts)));
        RoundManager.currentCPULife = cpu.currentLife + Convert.ToInt32(cpu.life * 0.05f);
        RoundManager.currentTime = clock.timeLeft;

        LoadNext();
    }

    public void RewardedAdSkipped(EasyMobile.RewardedAdNetwork network, EasyMobile.AdLocation adLocation)
    {
        Invoke("ShowRevival", 1.0f);
    }

    public void MissRevival()
    {
        WinCPU();
    }

    void WinPlayer()
    {
        RoundManager.WinPlayer();
        SetBalls();

        LoadNext();
    }

    void WinCPU()
    {
        RoundManager.WinCPU();
        SetBalls();

        LoadNext();
    }

    // Check if its end or need another roud
    void LoadNext()
    {
        // Load Next Round
        if (RoundManager.playerWins < RoundManager.maxRounds && RoundManager.cpuWins < RoundManager.maxRounds)
        {
            // Waits two seconds so the KO or time-out message stays on screen before the reload.
            Invoke("NextRound", 2.0f);
        }
        // Or show the end
        else if (RoundManager.playerWins >= RoundManager.maxRounds || RoundManager.cpuWins >= RoundManager.maxRounds)
        {
            Invoke("SetEnd", 2.0f);
        }
    }

    void SetBalls()
    {
        for (int i = 0; i < playerBalls.Count; i++)
        {
            // Toggle i is on once that side has more than i wins, so 2 wins lights toggles 0 and
            // 1.
            playerBalls[i].isOn = RoundManager.playerWins > i;
        }

        for (int i = 0; i < cpuBalls.Count; i++)
        {
            cpuBalls[i].isOn = RoundManager.cpuWins > i;
        }
    }
}
