/*
 * Opens a booster pack as the reward for a rewarded ad. ShowVideoReward requests the ad and sets
 * active. When Adman raises OnGetReward, GetReward opens pack only if this instance made the
 * request, and clears the flag so one ad opens one pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitedReward : MonoBehaviour
{
    #region Reference Variables
    public BoosterPackInfo pack;
    #endregion



    #region Local Variables
    bool active;
    #endregion



    #region Monobehaviour
    public void ShowVideoReward()
    {
        if( !Adman.instance.CheckRewardedAdIsReady() )
            return;

        active = true;
        Adman.instance.ShowRewardedAd();

        AnalyticsManager.instance.SendEvent( "VideoReward", "GetLimitedReward", string.Empty, -1 );
    }

    void OnEnable()
    {
        Adman.OnGetReward += GetReward;
    }

    void OnDisable()
    {
        Adman.OnGetReward -= GetReward;
    }
    #endregion



    #region Local Methods
    void GetReward()
    {
        if( !active )
            return;

        active = false;

        pack.OpenBoosterPack();
    }
    #endregion
}
