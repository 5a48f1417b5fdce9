/*
 * Tracks a daily reward streak in PlayerPrefs: the last claim time, the days claimed, a claimed
 * flag and a failed flag. Awake and every Update call CheckDifference, which moves this state by
 * the hours elapsed since lastDay. ClaimReward advances the streak and raises OnClaimReward with
 * the new day count, and ReStart resets everything.
 */
using UnityEngine;
using System;

public class DailyRewardManager : MonoBehaviour {

	public GameObject dailyRewardPanel;
	public static DailyRewardManager instance;
	public static bool showed = false;

	public int maxDays = 4;

	void Start () {
	
		// The static flag limits the panel to one automatic opening per session.
		if(!showed){ if(failed || !rewardClaimed) { showed = true; dailyRewardPanel.SetActive(true); } }

	}

	void Awake(){ instance = this; CheckDifference(); }

	public DateTime lastDay {
		get {
			// With nothing stored, the default is the current time, so a first run measures about
			// zero hours and CheckDifference changes nothing.
			return Convert.ToDateTime(PlayerPrefs.GetString("DailyRewardLastDay", DateTime.Now.ToString()));
		}
		set { PlayerPrefs.SetString("DailyRewardLastDay", value.ToString()); }
	}

	public int poolDays {
		get {
			return PlayerPrefs.GetInt("DailyRewardPoolDays", 0);
		}
		set { PlayerPrefs.SetInt("DailyRewardPoolDays", value); }
	}

	public bool rewardClaimed {
		get {
			return Convert.ToBoolean(PlayerPrefs.GetInt("DailyRewardClaimed", 0));
		}
		set { PlayerPrefs.SetInt("DailyRewardClaimed", value ? 1 : 0); }
	}

	public bool failed {
		get {
			return Convert.ToBoolean(PlayerPrefs.GetInt("DailyRewardFailed", 0));
		}
		set { PlayerPrefs.SetInt("DailyRewardFailed", value ? 1 : 0); }
	}
	
	public void CheckDifference(){

		// Example with maxDays 4: 30 hours after a claim at poolDays 2 sets rewardClaimed to
		// false, so day 3 can be claimed. After 50 hours, poolDays 2 sets failed, while poolDays 4
		// restarts instead.
		TimeSpan difDate = (DateTime.Now.Subtract(lastDay));
		if(difDate.TotalHours <= 24){
		}else if(difDate.TotalHours > 24 && difDate.TotalHours <= 48){
			if(poolDays >= maxDays || failed){ ReStart(); }
			else { rewardClaimed = false; }
		}else if(difDate.TotalHours > 48){
			if(!failed){
				if(poolDays >= maxDays){
					ReStart();
				}else{
					failed = true;
				}
			}
		}
	}

	public void ClaimReward(){

		lastDay = DateTime.Now;
		// A claim at poolDays 4 with maxDays 4 wraps to 0; otherwise the count goes up by one, for
		// example 2 becomes 3.
		poolDays = poolDays >= maxDays ? 0 : poolDays + 1;
		rewardClaimed = true;
		NotifyClaimReward();

	}

	public void ReStart(){
		
		poolDays = 0;
		lastDay = DateTime.Now;
		rewardClaimed = false;
		failed = false;

		NotificationsManager.CreateNotification("DailyReward", "Your Daily reward is ready!", "Enter to claim your daily reward.", 60 * 60 * 24);

	}

	public delegate void EventHandlerInt(int i);
	public static event EventHandlerInt OnClaimReward;
	
	private void NotifyClaimReward(){
		if (OnClaimReward != null)
			OnClaimReward(poolDays);
	}

	void Update () {
		CheckDifference();
	}
}
