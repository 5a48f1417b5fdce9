/*
 * Tracks glory points toward a timed booster-pack reward. Points only accumulate while IsAvailable
 * holds, meaning the clock has run out or the reward has never been opened; once
 * gloryPointsRequired is reached, Open resets points, restarts the clock, opens the pack and
 * schedules a reminder notification.
 */
using System;
using UnityEngine;

public class GloryRewardManager : MonoBehaviour {

	public delegate void EventHandler();
	public static EventHandler OnOpen;

	public static GloryRewardManager instanceR;
	public int gloryPointsRequired = 5;

	public BoosterPackInfo boosterPack;
	ClockManager clock;

	/// <summary>
	/// Finds a scene instance lazily and sets its clock to the pack's hours on first access.
	/// </summary>
	public static GloryRewardManager instance
	{
		get
		{
			if(instanceR == null)
			{
				instanceR = GameObject.FindObjectOfType<GloryRewardManager>();

				instanceR.GetClock();
			}

			return instanceR;
		}
		set
		{
			instanceR = value;
		}
	}
    
    void Awake()
    {
        if (GloryRewardManager.instance == null)
        {
            GloryRewardManager.instance = this;
			
			GetClock();
        }
    }
    
    void OnDestroy()
    {
        GloryRewardManager.instance = null;
    }

	public void GetClock()
	{
		clock = GetComponent<ClockManager>();
		clock.SetTotalTime(boosterPack.hours, 0, 0);
	}

	public int gloryPoints
	{
		get
		{
			return SerializationManager.ReadFileInt("current_goals", 0);
        }
		set
		{
            // Writes 0 instead of the value whenever the reward is unavailable.
            SerializationManager.SaveFile("current_goals", IsAvailable() ? value : 0);

        }
	}

	public bool IsAvailable()
	{
		return clock.timeLeft == System.TimeSpan.Zero || !SerializationManager.ReadFileBool("firstGlory", false);
	}

	public bool CanOpen()
	{
		return gloryPoints >= gloryPointsRequired;
	}
	
	public void Open()
	{				
		if(!CanOpen())return;

		gloryPoints = 0;
		clock.RestartTime();
		boosterPack.OpenBoosterPack();
        SerializationManager.SaveFile("firstGlory", true);		

		// The delay is clock.hours * 3600 + 1, e.g. 4 hours gives 14401.
		NotificationsManager.CreateNotification("GloryReward", "Your glory reward is ready!", "You can already collect your reward.", clock.hours * 3600 + 1);
        NotifyOpen ();

    }

	public static void NotifyOpen()
	{
		if (OnOpen != null)
		{
			OnOpen();
		}
	}
}
