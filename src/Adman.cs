/*
 * Routes banner, interstitial and rewarded ad requests to network managers found among its
 * children, trying networks in the order of the lists AdmanReader loads. Nothing is set up until
 * AdmanReader raises OnRead. Initialize then finds the managers, schedules the banner, starts the
 * interstitial cooldown, raises OnEndInitialize and, if set, loads nextScene, while
 * DontDestroyOnLoad keeps this object alive. Interstitials are gated by a stored flag and by
 * waiterFlag. Any shown interstitial or rewarded ad clears waiterFlag for
 * AdmanReader.instance.time seconds.
 */
using System.Collections.Generic;
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Adman : MonoBehaviour
{
    public static Adman instance;

    public string nextScene;
    /// <summary>
    /// Indexes passed to SentencesReader.Translation for the status texts that Initialize and
    /// AdmanReader.Init send through SendMsg.
    /// </summary>
    [Header("Translation Indexes")]
    public int loadingSentenceIndex;
    public int downloadingSentenceIndex = 1;
    public int internetRequiredSentenceIndex = 2;
    public int startingSenteceIndex = 3;

    [Header("Setup")]
    public bool showFirstAd = true;
    public bool autoShowBanner = true;
    public bool loadNextScene = true;

    /// <summary>
    /// Cooldown gate for interstitials: false until ActiveWaiterFlag runs, which WaitTime schedules
    /// AdmanReader.instance.time seconds later. Example: with time 30, an ad shown now lets the
    /// next cooldown-checked interstitial through 30 seconds later.
    /// </summary>
    private bool waiterFlag = false;
    private UnityAdsManager unityAdsManager;
    private AdmobManager admobManager;
    private ValroToManager valroToManager;

    private bool firstAdShowed = false;

    /// <summary>
    /// Banner network currently recorded as shown; none, the enum default, means no banner, which
    /// ShowBanner requires before it shows one.
    /// </summary>
    private AdmanReader.networks currentBanner;

    public static event EventHandler OnGetReward;
    public static event EventHandlerString OnSendMsg;
    public static event EventHandler OnEndInitialize;
    public delegate void EventHandler();
    public delegate void EventHandlerBool(bool b);
    public delegate void EventHandlerString(string s);
    /// <summary>
    /// AdmobManager.GetReward raises this when a rewarded ad completes. The null check in each Cast
    /// method makes raising with no subscribers do nothing.
    /// </summary>
    public static void CastGetReward()
    {
        if(OnGetReward != null)
        {
            OnGetReward();
        }
    }
    public static void SendMsg(string text)
    {
        if(OnSendMsg != null)
        {
            OnSendMsg(text);
        }
    }
    public static void CastEndInitialize()
    {
        if(OnEndInitialize != null)
        {
            OnEndInitialize();
        }
    }

    private void OnEnable()
    {	
        // Initialize waits for this because it reads the mediation lists and cooldown time through
        // AdmanReader.instance.
        AdmanReader.OnRead += Initialize;        
    }
    private void OnDisable()
    {
        AdmanReader.OnRead -= Initialize;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
	{
        DontDestroyOnLoad(gameObject);
    }

    private void Initialize()
    {
        // GetComponentInChildren also searches this object itself; a manager that isn't found
        // leaves its field null, and a later request routed to that network then fails with a null
        // reference.
        unityAdsManager = gameObject.GetComponentInChildren<UnityAdsManager>();
		admobManager = gameObject.GetComponentInChildren<AdmobManager>();
        valroToManager = gameObject.GetComponentInChildren<ValroToManager>();

        InitBanner();

        SendMsg(SentencesReader.instance.Translation(startingSenteceIndex));

        // Starts the first cooldown, so a cooldown-checked interstitial is refused for time
        // seconds after initialization.
        WaitTime();

        CastEndInitialize();

        if(loadNextScene)
        {
            LoadNextScene();
        }
    }

    /// <summary>
    /// This returns true only on the first interstitial request, and only when showFirstAd is set.
    /// The flag is set before the nested call so that call skips this branch and tries valroTo,
    /// then the full-screen list. Both ignore the cooldown.
    /// </summary>
    private bool ShowFirstAd()
    {
        if(!showFirstAd || firstAdShowed)
        {
            return false;
        }
        else
        {
            firstAdShowed = true;
            ShowInterstitial(AdmanReader.networks.valroTo,true);

            return true;
        }
    }

    public void LoadNextScene()
    {
        SceneManager.LoadScene(nextScene);
    } 

    private void WaitTime()
    {
        // Clearing the flag and cancelling any pending ActiveWaiterFlag restarts the cooldown from
        // now. Without CancelInvoke an older timer would end the new cooldown early. Example: with
        // time 30, an interstitial at 0 s and a rewarded ad at 20 s would reopen the gate at 30 s
        // instead of 50 s.
        waiterFlag = false;
        CancelInvoke("ActiveWaiterFlag");
        Invoke("ActiveWaiterFlag", AdmanReader.instance.time);
    }

    private void ActiveWaiterFlag()
    {
        waiterFlag = true;
    }

    public AdmanReader.networks GetCurrentBanner()
    {
        return currentBanner;
    }

    #region Banner
    private void InitBanner()
    {
        if(autoShowBanner)
        {
            Invoke("ShowBanner", 10f);
        } 
    }
    public void ShowBanner()
    {
        // Acts only when no banner is recorded, so repeated calls don't stack banners.
        if(currentBanner == AdmanReader.networks.none)
        {
            LoopBannerMediation(AdmanReader.instance.bannerMediation);
        }
    }
    public void HideBanner()
    {
        // Each hide returns none, so after the loop currentBanner is none and ShowBanner can show
        // again; with an empty list the loop doesn't run and currentBanner keeps its value.
        if(currentBanner == AdmanReader.networks.none)
        {
            return;
        }

        for (int i = 0; i < AdmanReader.instance.bannerMediation.Count; i++) 
        {
            currentBanner = HideBannerNetwork(AdmanReader.instance.bannerMediation[i]);
        }
    }
    private void LoopBannerMediation(List<AdmanReader.networks> mediationList) 
    { 
        // Stops at the first entry reported as shown; next, none and networks without a banner
        // case report none and are passed over. Example: [unityAds, admob] ends on admob.
        for (int i = 0; i < mediationList.Count; i++) 
        {
            AdmanReader.networks aux = ShowBannerNetwork(mediationList[i]);

            if (aux != AdmanReader.networks.none) 
            {
                break;
            }
        }
    } 
    private AdmanReader.networks ShowBannerNetwork(AdmanReader.networks network)
	{
        AdmanReader.networks currentNetwork = AdmanReader.networks.none;

        if(network == AdmanReader.networks.next)
        {
            return currentNetwork;
        }

		switch(network)
		{
			case AdmanReader.networks.admob:
				currentNetwork = network;
				admobManager.ShowBanner();
                AnalyticsManager.instance.SendEvent("Adman", "Show Banner Ad","Admob");
			break;
		}

        currentBanner = currentNetwork;

        return currentNetwork;
    }

    private AdmanReader.networks HideBannerNetwork(AdmanReader.networks network)
	{
        AdmanReader.networks currentNetwork = AdmanReader.networks.none;

		switch(network)
		{
			case AdmanReader.networks.admob:
				admobManager.HideBanner();
			break;
		}

        return currentNetwork;
    } 
    #endregion
 
    #region Interstitial
    /// <summary>
    /// Checks only the stored block and the cooldown, not whether any network has an ad loaded, so
    /// true doesn't mean ShowInterstitial will show one.
    /// </summary>
    public bool CheckInterstitialIsReady()
    {
        // A true boolean read by SerializationManager under the name topsecret blocks every
        // interstitial path in this region.
        if (SerializationManager.ReadFileBool("topsecret") == true)
            return false;

        if (!waiterFlag)
        {
            return false;
        }

        return true;
    }
    public void ShowInterstitial(AdmanReader.networks network, bool ignoreWait = false)
    {
        if (SerializationManager.ReadFileBool("topsecret") == true)
            return;

        if (!ignoreWait && !waiterFlag)
        {
            return;
        }

        // The first-ad path runs before the requested network. It returns true whether or not its
        // nested call showed anything, so on that first call the network argument is never tried.
        if(ShowFirstAd())
        {
            return;
        }

        // If the requested network has nothing ready, the full-screen list is tried, which may ask
        // the same network again.
        if(ShowFullScreenNetwork(network))
        {
            return;
        }

        LoopFullScreenMediation(AdmanReader.instance.fullScreenMediation);
    }

    public void ShowInterstitial()
    {
        if (SerializationManager.ReadFileBool("topsecret") == true)
            return;

        if (!waiterFlag)
        {
            return;
        }

        if(ShowFirstAd())
        {
            return;
        }

        LoopFullScreenMediation(AdmanReader.instance.fullScreenMediation);
    }
    private void LoopFullScreenMediation(List<AdmanReader.networks> mediationList) 
	{ 
		for (int i = 0; i < mediationList.Count; i++) 
		{
            if(ShowFullScreenNetwork(mediationList[i])) 
            {
                break;
            }
        }
    } 
    /// <summary>
    /// Any value other than unityAds, admob or next falls to the default branch, which uses
    /// valroTo. A successful show restarts the cooldown.
    /// </summary>
    private bool ShowFullScreenNetwork(AdmanReader.networks network)
    {
        bool show = false;

        // next is caught before the switch so that it doesn't fall into the default valroTo
        // branch.
        if(network == AdmanReader.networks.next)
        {
            return show;
        }

        switch(network)
        {
            case AdmanReader.networks.unityAds:
                if(unityAdsManager.IsInterstitialReady())
                {
                    show = true;
                    unityAdsManager.ShowSimpleAd();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Interstitial","UnityAds");
                }
            break;

            case AdmanReader.networks.admob:
                if(admobManager.IsInterstitialReady())
                {
                    show = true;
                    admobManager.ShowInterstitial();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Interstitial","Admob");
                }
            break;

            default:
                if(valroToManager.IsReady())
                {
                    show = true;
                    valroToManager.ShowInterstitial();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Interstitial","ValroTo");
                }
            break;
        }

        // This includes first-ad and ignoreWait shows, so those also delay the next
        // cooldown-checked interstitial.
        if(show)
        {
            WaitTime();
        }

        return show;
    } 
    #endregion

    #region Rewarded
    /// <summary>
    /// Returns true as soon as any listed network is ready. Networks other than unityAds and admob
    /// count as not ready, and an empty list gives false.
    /// </summary>
    public bool CheckRewardedAdIsReady()
    {
        bool ready = false;

		for (int i = 0; i < AdmanReader.instance.rewardedMediation.Count; i++) 
		{
            if(CheckRewardedMediation(AdmanReader.instance.rewardedMediation[i]))
            {
                ready = true;
                break;
            }
        }

        return ready;
    }
    public bool CheckRewardedAdIsReady(AdmanReader.networks network)
    {
        return CheckRewardedMediation(network);
    }
    public void ShowRewardedAd()
    {
        LoopRewardedMediation(AdmanReader.instance.rewardedMediation);
    }
    /// <summary>
    /// Rewarded ads skip both the cooldown and the stored block; the whole list is the fallback
    /// after the given network.
    /// </summary>
    public void ShowRewardedAd(AdmanReader.networks network)
    {
        if(ShowRewardedNetwork(network))
        {
            return;
        }

        LoopRewardedMediation(AdmanReader.instance.rewardedMediation);
    }
    private bool CheckRewardedMediation(AdmanReader.networks network)
    {
        bool ready = false;

        switch(network)
        {
			case AdmanReader.networks.unityAds:
                ready = unityAdsManager.IsRewardedReady();
			break;

			case AdmanReader.networks.admob:
                ready = admobManager.IsRewardedVideoReady();
			break;
        }

        return ready;
    } 
    private void LoopRewardedMediation(List<AdmanReader.networks> mediationList) 
	{ 
		for (int i = 0; i < mediationList.Count; i++) 
		{
            if(ShowRewardedNetwork(mediationList[i])) 
            {
                break;
            }
        }
    } 
    private bool ShowRewardedNetwork(AdmanReader.networks network)
    {
        bool show = false;

        if(network == AdmanReader.networks.next)
        {
            return show;
        }

        switch(network)
        {
            case AdmanReader.networks.unityAds:
                if(unityAdsManager.IsRewardedReady())
                {
                    show = true;
                    unityAdsManager.ShowRewardedAd();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Rewarded Ad","UnityAds");
                }
            break;
			
			case AdmanReader.networks.admob:
                if(admobManager.IsRewardedVideoReady())
                {
                    show = true;
                    admobManager.ShowRewarded();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Rewarded Ad","Admob");
                }
            break;
        }

        // waiterFlag is shared, so a rewarded ad also restarts the interstitial cooldown.
        if(show)
        {
            WaitTime();
        }

        return show;
    }
    #endregion
}
