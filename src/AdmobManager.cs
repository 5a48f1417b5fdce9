/*
 * Wraps the EasyMobile Advertising API for AdMob banners, interstitials and rewarded ads, which
 * Adman calls by network. Start preloads both full-screen ads after 2 seconds and shows or hides
 * the banner according to Adman.autoShowBanner. A completed interstitial or a skipped rewarded ad
 * starts a new load. A completed rewarded ad calls Adman.CastGetReward, which passes the reward to
 * its listeners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using EasyMobile;

public class AdmobManager : MonoBehaviour
{ 
	/// <summary>
	/// Size and screen edge passed to every ShowBannerAd call.
	/// </summary>
	public BannerAdSize size = BannerAdSize.SmartBanner;
	public BannerAdPosition anchor = BannerAdPosition.Bottom;
    
    private void OnEnable()
    {
        Advertising.InterstitialAdCompleted += HandleOnInterstitialClosed;
        Advertising.RewardedAdSkipped += HandleOnRewardedClosed;
        Advertising.RewardedAdCompleted += GetReward;
    }
    private void OnDisable()
    {
        Advertising.InterstitialAdCompleted -= HandleOnInterstitialClosed;
        Advertising.RewardedAdSkipped -= HandleOnRewardedClosed;
        Advertising.RewardedAdCompleted -= GetReward;
    }

    void Start()
    {
        // Preloading runs only when the Advertising component is active and enabled.
        if(Advertising.Instance.isActiveAndEnabled)
        {
            AntePreLoadAd();
        }
    }

    public void AntePreLoadAd()
	{
		StartCoroutine(preLoad());
	}

	IEnumerator preLoad()
	{
		yield return new WaitForSeconds(2.0f);

		LoadInterstitial();

		LoadRewarded();

		if(Adman.instance.autoShowBanner)
			ShowBanner();
		else
			HideBanner();
	}

	#region Banner
	public void ShowBanner ()
    {
        Advertising.ShowBannerAd( BannerAdNetwork.AdMob, anchor, size); 
    }
	public void HideBanner()
	{
        Advertising.HideBannerAd(BannerAdNetwork.AdMob);
    }
    public void DestroyBanner()
    {
        Advertising.DestroyBannerAd(BannerAdNetwork.AdMob);
    }
    #endregion

    #region Interstitial
    public void StartInterstitial()
	{
		LoadInterstitial();
	}
    
    /// <summary>
    /// Loads again after an interstitial completes so that the next request can find one ready.
    /// </summary>
    void HandleOnInterstitialClosed(InterstitialAdNetwork network, AdLocation location)
    {
        LoadInterstitial();
    }
	
    public bool IsInterstitialReady()
    {
		return Advertising.IsInterstitialAdReady();
	}

    public void LoadInterstitial()
    {
        Advertising.LoadInterstitialAd(InterstitialAdNetwork.AdMob, AdLocation.Default);
    }
    public void ShowInterstitial()
    {
        // When nothing is ready this starts a load instead, so the call shows nothing; Adman
        // checks readiness before calling.
        if (IsInterstitialReady())
        {
            Advertising.ShowInterstitialAd(InterstitialAdNetwork.AdMob, AdLocation.Default);
        }
		else
		{
			LoadInterstitial();
		}
    }
    #endregion


    #region Rewarded
    public void StartRewarded()
	{
		LoadRewarded();
	}
	
    void HandleOnRewardedClosed(RewardedAdNetwork network, AdLocation location)
    {
        LoadRewarded();
    }

	public bool IsRewardedVideoReady()
    {
		return Advertising.IsRewardedAdReady(RewardedAdNetwork.AdMob, AdLocation.Default);
    }
    public void LoadRewarded()
    {
        Advertising.LoadRewardedAd(RewardedAdNetwork.AdMob, AdLocation.Default);
    }
    public void ShowRewarded()
	{
        // Same pattern as ShowInterstitial: a call with nothing ready only starts a load.
        if (IsRewardedVideoReady())
        {
            Advertising.ShowRewardedAd(RewardedAdNetwork.AdMob, AdLocation.Default);
        }
        else
        {
            LoadRewarded();
        }
    }
	public void GetReward(RewardedAdNetwork network, AdLocation location)
	{
		Adman.CastGetReward();
	}
	#endregion
}
