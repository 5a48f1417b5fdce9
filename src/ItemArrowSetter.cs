/*
 * Browses a list of boxer items with left and right arrows, and lets the player unlock the shown
 * one by rewarded ad or by paying hard coins. Every write to currentItem wraps the index and
 * raises OnChangeItem, which SetSkin handles while enabled. OnEnable subscribes before Start runs,
 * so the first assignment in Start already draws the panel. Unlocked items show their cards and
 * become selected just by being shown; locked ones show the unlock panel and price.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemArrowSetter : MonoBehaviour
{
    #region Events
    public delegate void EventHandler();
    public event EventHandler OnChangeItem;

    public void NotifyChangeItem()
    {
        if( OnChangeItem != null )
            OnChangeItem();
    }
    #endregion



    #region Reference Variables
    [Header("Setup")]
    public List<ItemInfo> items;
    int currentItemR;

    [Header("UI References")]
    public Text order;
    public Text boxerName;
    public Button unlockButton;
    public Button buyButton;
    public Text priceText;
    public GameObject unlockPanel;
    public Button arrowLeft;
    public Button arrowRight;
    public List<CardSetter> cardSetters;
    #endregion



    #region Local Variables
    bool active;
    #endregion


    #region Public Methods
    public int currentItem
    {
        get
        {
            return currentItemR;
        }

        set
        {
            // Wrapping covers any out-of-range value, not just one step: with 5 items, -1 gives 4,
            // and 5 or 7 give 0.
            if( value < 0 )
            {
                currentItemR = items.Count - 1;
            }
            else if( value >= items.Count )
            {
                currentItemR = 0;
            }
            else
            {
                currentItemR = value;
            }

            // The event is raised even when the index does not change, so every assignment
            // redraws.
            NotifyChangeItem();
        }
    }
    #endregion



    #region Monobehaviour
    void OnEnable()
    {
        OnChangeItem += SetSkin;
        Adman.OnGetReward += OnUnlock;
    }

    void OnDisable()
    {
        OnChangeItem -= SetSkin;
        Adman.OnGetReward -= OnUnlock;
    }

    void Start()
    {
        SetInitCurrentItem();

        // Buttons
        unlockButton.onClick.AddListener( Unlock );
        buyButton.onClick.AddListener( Buy );
        arrowLeft.onClick.AddListener( Left );
        arrowRight.onClick.AddListener( Right );
    }
    #endregion



    #region Private Functions
    void SetInitCurrentItem()
    {
        ItemInfo selectedBoxer = GuiManager.GetSelectedBoxer();
        // If the selected boxer is not in items, IndexOf returns -1 and the setter wraps it to the
        // last item.
        currentItem = items.IndexOf( selectedBoxer );
    }

    void SetSkin()
    {
        #region Set Cards
        // Each CardSetter is deactivated before its card is replaced, so its OnDisable
        // unsubscribes from the old card; reactivating it later subscribes to the new card and
        // draws it. items[currentItem].cards needs at least as many entries as cardSetters.
        for( int i = 0; i < cardSetters.Count; i++ )
        {
            cardSetters[ i ].gameObject.SetActive( false );
            cardSetters[ i ].card = items[ currentItem ].cards[ i ];
        }
        #endregion

        #region Set Active Item or Unlock Panel
        if( items[ currentItem ].unlocked )
        {
            unlockPanel.SetActive( false );
            for( int i = 0; i < cardSetters.Count; i++ )
            {
                cardSetters[ i ].gameObject.SetActive( true );
            }

            items[ currentItem ].SelectItem();
        }
        else
        {
            unlockPanel.SetActive( true );
            priceText.text = items[ currentItem ].priceInHardCoins.ToString();

            buyButton.GetComponent<Image>().sprite = Resources.Load<Sprite>( "UIReferences/" + ( ( GuiManager.hardCoins < items[ currentItem ].priceInHardCoins ) ? "ButtonBad" : "ButtonGood" ) );
        }
        #endregion

        #region Set Order and Num
        // The index is zero-based, so the third of five items reads 3/5.
        order.text = ( currentItem + 1 ) + "/" + items.Count;
        boxerName.text = items[ currentItem ].itemName;
        #endregion
    }

    void Left()
    {
        currentItem--;
    }

    void Right()
    {
        currentItem++;
    }

    void Unlock()
    {
        if( !Adman.instance.CheckRewardedAdIsReady() )
            return;

        // Marks that this panel requested the ad, so OnUnlock ignores rewards from ads shown
        // elsewhere.
        active = true;
        Adman.instance.ShowRewardedAd();

        AnalyticsManager.instance.SendEvent( "VideoReward", "UnlockBoxer", "", -1 );
    }

    void OnUnlock()
    {
        if( !active )
            return;

        active = false;

        // No index is saved when the ad is requested; the item that is current when the reward
        // arrives is the one unlocked.
        items[ currentItem ].unlocked = true;
        items[ currentItem ].SelectItem();

        unlockPanel.SetActive( false );
        for( int i = 0; i < cardSetters.Count; i++ )
        {
            cardSetters[ i ].gameObject.SetActive( true );
        }

        // We set the selection alert
        AlertSetter.SetSelectionAlert();
        
        // We report the achievement
        GameServicesManager.instance.ReportAchievement( "UnlockFirstBoxer" );
    }

    void Buy()
    {
        if( GuiManager.hardCoins < items[ currentItem ].priceInHardCoins )
        {
            MsgManager.SendMsg( "You don't have enough gold!" );
            return;
        }

        // This runs after the balance check; for example, 30 gold against a price of 20 leaves 10.
        GuiManager.hardCoins -= items[ currentItem ].priceInHardCoins;

        items[ currentItem ].unlocked = true;
        items[ currentItem ].SelectItem();

        unlockPanel.SetActive( false );
        for( int i = 0; i < cardSetters.Count; i++ )
        {
            cardSetters[ i ].gameObject.SetActive( true );
        }

        AnalyticsManager.instance.SendEvent( "BoughtBoxer", items[ currentItem ].itemName, "", -1 );
    }
    #endregion
}
