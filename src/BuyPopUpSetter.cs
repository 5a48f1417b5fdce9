/*
 * Fills and opens a purchase pop-up for one shop item. Callers raise the static OnOpenPopUp
 * through NotifyOpenPopUp. Each enabled instance has SetSkin subscribed, which activates the
 * pop-up object, stores the item, and copies the card's owner, name, level and progress and the
 * stock prices into the texts. The two buy buttons, hooked up in Start, then act on that stored
 * item, so SetSkin must have run before either is pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuyPopUpSetter : MonoBehaviour
{
    #region Events
    public delegate void EventHandlerSI( ShopItemManager shopItem );
    public static event EventHandlerSI OnOpenPopUp;    
    /// <summary>
    /// Raising the event through this method skips a null delegate, so with no setter enabled the
    /// call does nothing.
    /// </summary>
    public static void NotifyOpenPopUp( ShopItemManager shopItem )
    {
        if( OnOpenPopUp != null )
            OnOpenPopUp( shopItem );
    }
    #endregion



    #region Reference Variables
    [Header("UI References")]
    public GameObject popUp;
    public Text ownerName;
    public Text cardName;
    public Text level;
    public List<Image> icons;
    public Text amount;
    public Image bar;
    public Text cardLeft;
    public Text buyAllCardLeft;
    public Text buyAllPrice;
    public Text buyOnePrice;
    public Button buttonBuyAll;
    public Button buttonBuyOne;
    #endregion



    #region Local Variables
    ShopItemManager currentShopItem;
    #endregion



    #region Monobehaviour
    void Start()
    {
        buttonBuyAll.onClick.AddListener( ButtonBuyAll );
        buttonBuyOne.onClick.AddListener( ButtonBuyOne );
    }

    void OnEnable()
    {
        // This is paired with the removal in OnDisable so that re-enabling never adds SetSkin
        // twice.
        OnOpenPopUp += SetSkin;
    }

    void OnDisable()
    {
        OnOpenPopUp -= SetSkin;
    }


    #endregion



    #region Private Functions
    public void SetSkin( ShopItemManager shopItem )
    {
        popUp.SetActive( true );

        // We save the shopItem
        currentShopItem = shopItem;

        // We get the card
        CardInfo card = GuiManager.GetCardById( shopItem.cardId );

        ownerName.text = card.itemOwner.itemName;
        cardName.text = card.cardName;
        level.text = card.level.ToString();
        amount.text = card.amount + "/" + card.GetRequiredAmount();
        // The float cast makes this a real division: 3 owned of 10 required fills 0.3 of the bar.
        bar.fillAmount = (float) card.amount / card.GetRequiredAmount();

        // Set Icons
        foreach( Image img in icons )
        {
            img.sprite = card.icon;
        }

        // Set Buy Buttons
        cardLeft.text = "x" + shopItem.currentStock;
        buyAllCardLeft.text = "Buy " + shopItem.currentStock + " Cards:";
        buyAllPrice.text = shopItem.currentPriceStock.ToString();
        buyOnePrice.text = shopItem.GetCurrentPriceForOneCard().ToString();

        // Only the sprite changes and the button stays clickable. The bad sprite shows when coins
        // fall short of the whole-stock price or no stock is left, for example 40 coins against a
        // price of 50.
        buttonBuyAll.GetComponent<Image>().sprite = Resources.Load<Sprite>( "UIReferences/" + ( ( GuiManager.coins < shopItem.currentPriceStock || shopItem.currentStock <= 0 ) ? "ButtonBad" : "ButtonGood" ) );
        buttonBuyOne.GetComponent<Image>().sprite = Resources.Load<Sprite>( "UIReferences/" + ( ( GuiManager.coins < shopItem.GetCurrentPriceForOneCard() || shopItem.currentStock <= 0 ) ? "ButtonBad" : "ButtonGood" ) );
    }

    void ButtonBuyAll()
    {
        currentShopItem.BuyAllStock();
    }

    void ButtonBuyOne()
    {
        currentShopItem.BuyOneCard();
    }
    #endregion
}
