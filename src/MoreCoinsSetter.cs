/*
 * Offers two ways to earn coins: watching a rewarded ad for watchAmount, or exchanging changePrice
 * hard coins for changeAmount. SetSkin shows both offers, marks each button good or bad, and
 * reruns on every coin and hard-coin change while enabled. Adman's reward event pays out only
 * after this panel's own watch button has started the ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreCoinsSetter : MonoBehaviour 
{
    #region Refernece Variables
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
    #endregion

    // Set only by this panel's watch button, so ads shown elsewhere pay nothing here.
    private bool active;



    #region Monobehaviour
    void Start () 
    {
        // The Button components sit on the same objects as the watch and change images.
        watchButton.GetComponent<Button>().onClick.AddListener( WatchButton );
        changeButton.GetComponent<Button>().onClick.AddListener( ChangeButton );
	}

    void OnEnable()
    {
        SetSkin();
        GuiManager.OnChangeCoins += SetSkin;
        GuiManager.OnChangeHardCoins += SetSkin;
        Adman.OnGetReward += GetReward;
    }

    void OnDisable()
    {
        GuiManager.OnChangeCoins -= SetSkin;
        GuiManager.OnChangeHardCoins -= SetSkin;
        Adman.OnGetReward -= GetReward;
    }
    #endregion



    #region Local Methods
    void SetSkin()
    {
        watchAmountText.text = watchAmount.ToString();
        // Ad availability is read only on enable and on coin or gold changes, so the sprite can
        // fall out of date.
        watchButton.sprite = Resources.Load<Sprite>( "UIReferences/" + ( ( Adman.instance.CheckRewardedAdIsReady() ) ? "ButtonGood" : "ButtonBad" ) );
        changeAmountText.text = changeAmount.ToString();
        changeButton.sprite = Resources.Load<Sprite>( "UIReferences/" + ( ( GuiManager.hardCoins >= changePrice ) ? "ButtonGood" : "ButtonBad" ) );
        changeButtonText.text = changePrice.ToString();
    }

    void WatchButton()
    {
        if( !Adman.instance.CheckRewardedAdIsReady() )
            return;

        active = true;
        Adman.instance.ShowRewardedAd();

        AnalyticsManager.instance.SendEvent( "VideoReward", "GetCoins", string.Empty, -1 );
    }

    void GetReward()
    {
        if( !active )
            return;

        // The flag is cleared before paying, so a second reward event cannot pay again for the
        // same request.
        active = false;
        GuiManager.coins += watchAmount;
        MsgManager.SendMsg( "Congratulations, you have obtained " + watchAmount + " COINS." );
    }

    void ChangeButton()
    {
        // A short balance returns silently, without a message.
        if( GuiManager.hardCoins < changePrice )
            return;

        // With 12 hard coins, a price of 10 and a changeAmount of 500, the balance drops to 2 and
        // coins rise by 500.
        GuiManager.hardCoins -= changePrice;
        GuiManager.coins += changeAmount;
        MsgManager.SendMsg( "Congratulations, you have obtained " + changeAmount + " COINS." );
    }
    #endregion
}
