/*
 * UI button handlers that forward banner, interstitial and rewarded requests to Adman.instance,
 * and that add one to a Text counter each time Adman raises OnGetReward.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdmanButtons : MonoBehaviour
{
    public Text reward;

    private void OnEnable()
    {
        Adman.OnGetReward += GetReward;        
    }
    private void OnDisable()
    {
        Adman.OnGetReward -= GetReward;
    }

    private void GetReward()
    {
        // Parses the current text and writes back one more, e.g. "4" becomes "5"; text that isn't
        // a whole number makes Convert.ToInt32 throw.
        reward.text = (System.Convert.ToInt32(reward.text) + 1).ToString();
    }

    public void ShowBanner()
    {
        Adman.instance.ShowBanner();
    }
    public void HideBanner()
    {
        Adman.instance.HideBanner();
    }
    public void ShowInterstitial()
    {
        Adman.instance.ShowInterstitial();
    }
    public void ShowRewardedVideo()
    {
        // Both branches call ShowRewardedAd; the readiness check only chooses the log line.
        if(Adman.instance.CheckRewardedAdIsReady())
        {
            Debug.Log("Rewarded is ready");
            Adman.instance.ShowRewardedAd();
        }
        else
        {
            Debug.Log("Rewarded is NOT ready");
            Adman.instance.ShowRewardedAd();
        }

        if(AdmanReader.instance.rewardedMediation != null && AdmanReader.instance.rewardedMediation.Count > 0)
        {
            foreach(AdmanReader.networks aux in AdmanReader.instance.rewardedMediation)
            {
                Debug.Log(aux);
            }
        }
        else
        {
            Debug.Log("Mediation list empty");
        }
    }
    /// <summary>
    /// These force admob or unity ads and skip the cooldown.
    /// </summary>
    public void ShowNetworkA()
    {
        Adman.instance.ShowInterstitial(AdmanReader.networks.admob, true);
    }
    public void ShowNetworkB()
    {
        Adman.instance.ShowInterstitial(AdmanReader.networks.unityAds, true);
    }
}
