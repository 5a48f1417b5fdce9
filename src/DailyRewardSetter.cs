/*
 * Renders the daily reward panel from DailyRewardManager state and pays out rewards. Every button
 * shares ButtonAction, which restarts, claims or closes depending on the failed and claimed flags.
 * A claim comes back through OnClaimReward into GetReward, which pays according to codeRewards and
 * refreshes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DailyRewardSetter : MonoBehaviour {

	[Header("Setup")]
	public List<string> codeRewards;

	[Header("UI References")]
	public List<Button> buttons;
	public List<Image> images;
	public List<Text> labels;
	public Sprite sprOn;
	public Sprite sprOff;
	public GameObject failed;

	void OnEnable () {
		
		RewardPanelSetter();
		DailyRewardManager.OnClaimReward += GetReward;
	}

	void OnDisable () {
		
		DailyRewardManager.OnClaimReward -= GetReward;
	}

	// Use this for initialization
	void Awake () {
	
		foreach (Button b in buttons) {
			b.onClick.AddListener(ButtonAction);
		}

	}

	public void ButtonAction(){
		if(DailyRewardManager.instance.failed){
			ButtonRestart();
		}else if(!DailyRewardManager.instance.rewardClaimed){
			ButtonClaim();
		}else{
			DailyRewardManager.instance.dailyRewardPanel.SetActive(false);
		}
	}

	public void ButtonClaim(){
		DailyRewardManager.instance.ClaimReward();
	}

	public void ButtonRestart(){
		DailyRewardManager.instance.ReStart();
		RewardPanelSetter();
	}

	void GetReward(int reward){
		// The argument is poolDays after the claim, so the first claim (0 to 1) pays
		// codeRewards[0].
		switch (codeRewards[reward-1]) {
		case "500Coins":
			GuiManager.coins+= 500;
			AnalyticsManager.instance.SendEvent("DailyReward", "500Coins");
			break;
		case "1000Coins":
			GuiManager.coins+= 1000;
			AnalyticsManager.instance.SendEvent("DailyReward", "1000Coins");
			break;
		case "10Gold":
			GuiManager.hardCoins+= 10;
			AnalyticsManager.instance.SendEvent("DailyReward", "10HardCoins");
			break;
		case "Boxer":
			// When every item is already unlocked this returns null and no boxer is granted, but
			// the analytics event still fires.
			ItemInfo boxer = GetRandomLockedItem();
			if( boxer != null )
				boxer.unlocked = true;

			AnalyticsManager.instance.SendEvent("DailyReward", "Boxer");
			break;
		}
		RewardPanelSetter();
		DailyRewardManager.instance.dailyRewardPanel.SetActive(false);
	}

	private ItemInfo GetRandomLockedItem()
	{
		ItemInfo resp = null;
		List<ItemInfo> lockedItems = new List<ItemInfo> ();
		foreach(ItemInfo i in GuiManager.items){
			if(!i.unlocked)
				lockedItems.Add(i);
		}
		if(lockedItems.Count > 0)
			resp = lockedItems[UnityEngine.Random.Range(0, lockedItems.Count)];
		return resp;
	}

	void RewardPanelSetter(){

		// labels, images and buttons must each hold at least codeRewards.Count entries, matched by
		// index.
		for (int i = 0; i < codeRewards.Count; i++) {
			labels[i].text = i < DailyRewardManager.instance.poolDays ? "Completed" :
				DailyRewardManager.instance.failed ? "Restart" : "Claim";
			images[i].sprite = i < DailyRewardManager.instance.poolDays ? sprOn : sprOff;
			// Example: poolDays 2 and unclaimed marks days 0 and 1 Completed, shows the day 2
			// button labelled Claim, and hides later days. When failed is set, the unfinished
			// labels read Restart.
			buttons[i].gameObject.SetActive(i < DailyRewardManager.instance.poolDays || 
					(i == DailyRewardManager.instance.poolDays &&
						(DailyRewardManager.instance.failed || !DailyRewardManager.instance.rewardClaimed)));
		}
		failed.SetActive(DailyRewardManager.instance.failed);

	}

}
