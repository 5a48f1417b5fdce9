/*
 * Wraps Unity Ads. It initializes at Start, and each show call initializes again if needed, then
 * shows the ad only when the placement is ready and otherwise does nothing. Rewarded ads use the
 * rewardedVideo placement and report their outcome to HandleShowResult.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour  {

	// Use this for initialization
	void Start ()
	{
		Initialize();
	}

	public void Initialize()
	{
		Advertisement.Initialize(Advertisement.gameId);
	}

	public bool IsInterstitialReady()
	{
		return Advertisement.IsReady();
	}

	public bool IsRewardedReady()
	{
		return Advertisement.IsReady("rewardedVideo");
	}

	public void ShowSimpleAd()
	{
		Debug.Log("Simple ADs");

		if(!Advertisement.isInitialized)
		{
			Initialize();
		}

		if(Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}

	public void ShowRewardedAd()
	{
		Debug.Log("Rewarded ADs");

		if(!Advertisement.isInitialized)
		{
			Initialize();
		}

		if(Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			// Only a fully watched ad grants the reward through Adman.CastGetReward; skipped and
			// failed ads are only logged.
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
				Adman.CastGetReward();
				//Recompensa
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}
	}
}
