/*
 * Grants one energy point for a completed rewarded ad and then hides itself. Hiding also reloads
 * the stage through StageSetter.
 */
using UnityEngine;

public class EnergyExtraReward : MonoBehaviour {

	public StageSetter stage;

	private bool active;

	void OnEnable () {
		
		Adman.OnGetReward += GetReward;
	}

	void OnDisable () {
		
		Adman.OnGetReward -= GetReward;
		stage.LoadStage();
	}

	public void ShowVideoReward(){
		// The event is sent before the readiness check, so it counts taps even when no ad plays.
		AnalyticsManager.instance.SendEvent("VideoReward", "GetEnergyRecharge");
		if (!Adman.instance.CheckRewardedAdIsReady())
			return;
		
		active = true;
		Adman.instance.ShowRewardedAd();
	}

	void GetReward(){
		
		// OnGetReward is static, so this flag lets only an ad started from this panel grant
		// energy.
		if (!active)
			return;
		
		active = false;
		EnergySetter.energyAmount++;

		gameObject.SetActive(false);
	}

}
