/*
 * Shows progress toward the glory reward and lets the player open it. Three skins are chosen from
 * GloryRewardManager's IsAvailable and CanOpen. The points text reads gloryPoints over
 * gloryPointsRequired, and a ClockManager on the same object supplies the countdown. Clock and
 * manager events redraw everything half a second after they fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GloryRewardSetter : MonoBehaviour
{
    #region Reference Variables
    [Header("Skins")]
    public GameObject toOpenSkin;
    public GameObject nextInSkin;
    public GameObject openSkin;

    [Header("UI References")]
    public Button openButton;
    public Text amount;
    public Text time;
    #endregion



    #region Local Variables
    ClockManager clock;
    #endregion



    #region Monobehaviour
    IEnumerator WaitToInstance()
    {
        while( GloryRewardManager.instance == null )
        {
            yield return new WaitForEndOfFrame();
        }

        // After the singleton appears, one more frame passes before its state is first read.
        yield return new WaitForEndOfFrame();

        SetSkin();
    }

    public void OpenPack()
    {
        if( !GloryRewardManager.instance.CanOpen() )
            return;

        GloryRewardManager.instance.Open();
    }

    void SetSkin()
    {
        // Available but not openable shows toOpen, neither shows nextIn, and both shows open; not
        // available but openable shows no skin.
        toOpenSkin.SetActive( ( GloryRewardManager.instance.IsAvailable() && !GloryRewardManager.instance.CanOpen() ) );
        nextInSkin.SetActive( ( !GloryRewardManager.instance.IsAvailable() && !GloryRewardManager.instance.CanOpen() ) );
        openSkin.SetActive( ( GloryRewardManager.instance.IsAvailable() && GloryRewardManager.instance.CanOpen() ) );

        // For example, 7 of 10 points reads 7/10.
        amount.text = GloryRewardManager.instance.gloryPoints + "/" + GloryRewardManager.instance.gloryPointsRequired;
    }

    void Awake()
    {
        clock = GetComponent<ClockManager>();
    }

    void OnEnable()
    {
        SetSkin();
        clock.OnFinishWait += DelaySetSkin;
        GloryRewardManager.OnOpen += DelaySetSkin;
        clock.OnRestart += DelaySetSkin;
    }

    void OnDisable()
    {
        clock.OnFinishWait -= DelaySetSkin;
        GloryRewardManager.OnOpen -= DelaySetSkin;
        clock.OnRestart -= DelaySetSkin;
    }

    void Start()
    {
        StartCoroutine( WaitToInstance() );

        openButton.onClick.AddListener( OpenPack );
    }

    void Update()
    {
        if( nextInSkin.activeSelf )
        {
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
        // WaitForSeconds runs on scaled time, so this redraw stalls while Time.timeScale is 0.
        yield return new WaitForSeconds( 0.5f );

        SetSkin();
    }
    #endregion
}
