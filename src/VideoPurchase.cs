/*
 * Unlocks an item, identified by id, after the player watches maxAmount rewarded ads. The watched
 * count is saved per id through SerializationManager, and each rewarded ad this instance requested
 * adds one. Reaching maxAmount raises the static OnCompletePurchase with the id, and the static
 * ShowVideo delegate lets other code start the flow by id across all enabled instances.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class VideoPurchase : MonoBehaviour {

    /// <summary>
    /// Marks that this instance requested the current ad, since every enabled instance receives
    /// Adman.OnGetReward.
    /// </summary>
    private bool active = false;

    public string id;
	public int maxAmount = 1;

    public Text priceLabel;

    public int currentAds {
        set {
            SerializationManager.SaveFile("currentAds_"+id, value);
            // Fires on every set at or above maxAmount, not only the first.
            if (value >= maxAmount)
                NotifyCompletePurchase(id);

            SetSkin();
        }
        get {
            return SerializationManager.ReadFileInt("currentAds_"+id,0);
        }
    }

    void OnEnable() {
        Adman.OnGetReward += GetReward;
        // Binds the string overload, which matches the delegate's signature.
        ShowVideo += ShowVideoReward;
        SetSkin();
    }

    void OnDisable() {
        Adman.OnGetReward -= GetReward;
        ShowVideo -= ShowVideoReward;
	}

    public void ShowVideoReward() {

        // Logged before the readiness check, so attempts are counted even when no ad is available.
        AnalyticsManager.instance.SendEvent("VideoPurchase",id,string.Empty);

        if (!Adman.instance.CheckRewardedAdIsReady())
            return;
        active = true;
        Adman.instance.ShowRewardedAd();

    }
    //general show
    public void ShowVideoReward(string _id) {

        // Every enabled instance receives ShowVideo calls; only the one with a matching id acts.
        if (id != _id)
            return;

        ShowVideoReward();
    }
    
    void GetReward () {
        if (!active)
            return;
        
        active = false;
        currentAds ++;
    }

    public void SetSkin(){
        if (priceLabel == null)
            return;

        // Shows how many ads are still needed; e.g. maxAmount 3 with 1 watched shows "2".
        priceLabel.text = (maxAmount - currentAds).ToString();
    }

    public void SetSkin(Text label) {
        if (label == null)
            return;
        
        // Replaces the label that later updates write to.
        priceLabel = label;
        label.text = (maxAmount - currentAds).ToString()+" Ads";
    }

	public delegate void EventHandler(string s);
	public static event EventHandler OnCompletePurchase;
    public static EventHandler ShowVideo;

	public static void NotifyCompletePurchase(string purchaseId){
		if (OnCompletePurchase != null)
			OnCompletePurchase (purchaseId);
	}

}
