/*
 * Runs a panel with two ways to gain hard coins: watch a rewarded ad for watchAmount, or spend
 * changePrice coins for changeAmount. While enabled it repaints on every coin or hard-coin change
 * and listens for ad rewards. The watch button sets the active flag before showing the ad, so
 * GetReward, raised later by Adman, pays out once per ad started here. Each button sprite is
 * ButtonGood or ButtonBad, depending on whether an ad is ready or the coins are enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreHardCoinsSetter : MonoBehaviour {
	[Header("Watch Setup")]
	public int watchAmount;
	[Header("Change Setup")]
	public int changeAmount;
	public int changePrice;
	[Header("UI References")]
	public Text watchAmountText;
	public Image watchButton;
	public Text changeAmountText;
	public Image changeButton;
	public Text changeButtonText;

	// Set only by this panel's watch button, so ads shown elsewhere pay nothing here.
	private bool active;

	void Start() {
		watchButton.GetComponent<Button>().onClick.AddListener (WatchButton);
		changeButton.GetComponent<Button>().onClick.AddListener (ChangeButton);
	}

	void OnEnable(){
		SetSkin ();
		GuiManager.OnChangeHardCoins += SetSkin;
		GuiManager.OnChangeCoins += SetSkin;
		Adman.OnGetReward += GetReward;
	}

	void OnDisable(){
		GuiManager.OnChangeHardCoins -= SetSkin;
		GuiManager.OnChangeCoins -= SetSkin;
		Adman.OnGetReward -= GetReward;
	}

	void SetSkin(){
		watchAmountText.text = watchAmount.ToString();
		watchButton.sprite = Resources.Load<Sprite>("UIReferences/" + (Adman.instance.CheckRewardedAdIsReady() ? "ButtonGood" : "ButtonBad"));

		changeAmountText.text = changeAmount.ToString();
		changeButton.sprite = Resources.Load<Sprite>("UIReferences/" + (GuiManager.coins >= changePrice ? "ButtonGood" : "ButtonBad"));
		changeButtonText.text = changePrice.ToString ();
	}

	void WatchButton(){
		if (!Adman.instance.CheckRewardedAdIsReady()) 
			return;
		
		active = true;
		Adman.instance.ShowRewardedAd ();
		AnalyticsManager.instance.SendEvent ("VideoReward", "GetHardCoins", string.Empty);
	}

	void GetReward(){
		if (!active)
			return;

		active = false;
		GuiManager.hardCoins += watchAmount;
		MsgManager.SendMsg ("Congratulations, you have obtained " + watchAmount + " GOLD.");
	}

	void ChangeButton(){
		// The check keeps coins from going negative: with 120 coins and a changePrice of 100, 20
		// remain.
		if (GuiManager.coins < changePrice)
			return;

		GuiManager.coins -= changePrice;
		GuiManager.hardCoins += changeAmount;
		MsgManager.SendMsg ("Congratulations, you have obtained " + changeAmount + " GOLD.");
	}
}
