/*
 * Shows whether the free reward is waiting or ready, and lets the player open it. The visible
 * state comes from FreeRewardManager's IsAvailable and CanOpen, and the countdown comes from the
 * ClockManager on the same object. Clock and manager events redraw the skins half a second later.
 * Opening schedules a local notification for the next reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeRewardSetter : MonoBehaviour
{
    #region Reference Variables
    [Header("Skins")]
    public GameObject nextInSkin;
    public GameObject openSkin;

    [Header("UI References")]
    public Button openButton;
    public Text time;
    #endregion



    #region Local Variables
    ClockManager clock;
    #endregion



    #region Monobehaviour
    IEnumerator WaitToInstance()
    {
        // Polls each frame until the manager singleton exists, then waits one more frame before
        // reading its state.
        while( FreeRewardManager.instance == null )
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();

        SetSkin();
    }

    public void OpenPack()
    {
        if( !FreeRewardManager.instance.CanOpen() )
            return;

        FreeRewardManager.instance.Open();

        // The delay is the clock's hours times 3600, plus one; 4 hours gives 14401.
        NotificationsManager.CreateNotification( "FreeReward", "Your free reward is ready!", "You can already collect your reward.", ( clock.hours * 3600 ) + 1 );
    }

    void SetSkin()
    {
        // The waiting and ready skins are exclusive; when only one of IsAvailable and CanOpen is
        // true, both are hidden.
        nextInSkin.SetActive( ( !FreeRewardManager.instance.IsAvailable() && !FreeRewardManager.instance.CanOpen() ) );
        openSkin.SetActive( ( FreeRewardManager.instance.IsAvailable() && FreeRewardManager.instance.CanOpen() ) );
    }

    void Awake()
    {
        clock = GetComponent<ClockManager>();
    }

    void OnEnable()
    {
        SetSkin();
        clock.OnFinishWait += DelaySetSkin;
        FreeRewardManager.OnOpen += DelaySetSkin;
        clock.OnRestart += DelaySetSkin;
    }

    void OnDisable()
    {
        clock.OnFinishWait -= DelaySetSkin;
        FreeRewardManager.OnOpen -= DelaySetSkin;
        clock.OnRestart -= DelaySetSkin;
    }

    void Start()
    {
        StartCoroutine( WaitToInstance() );
        openButton.onClick.AddListener( OpenPack );

        clock = GetComponent<ClockManager>();
    }

    void Update()
    {
        if( nextInSkin.activeSelf )
        {
            // The countdown text is rewritten every frame, but only while the waiting skin is
            // shown.
            time.text = clock.GetCurrentTime( false );
        }
    }
    #endregion



    #region Delay Functions
    void DelaySetSkin()
    {
        StartCoroutine( WaitSet() );
    }

    IEnumerator WaitSet()
    {
        yield return new WaitForSeconds( 0.5f );

        SetSkin();
    }
    #endregion
}
