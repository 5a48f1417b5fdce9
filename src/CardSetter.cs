/*
 * Draws one CardInfo: its icon, name, level and owned/required progress, and optionally an upgrade
 * button with its cost. It redraws on enable and whenever the card raises OnChangeLevel or
 * OnChangeAmount. The card field is read when subscribing and unsubscribing, so swapping it while
 * the object is inactive, as the item setters do, moves the subscriptions to the new card.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSetter : MonoBehaviour
{
    #region Reference Variables
    [Header("Setup")]
    public CardInfo card;

    [Header("General UI References")]
    public Text level;
    public Image icon;
    public Text cardName;
    public Image bar;
    public Text amount;

    [Header("Upgrade UI References")]
    public Button upgradeButton;
    public Text upgradeCost;

    [Header("Open Pack UI References")]
    public Text amountOfCards;
    #endregion



    #region Monobehaviour
    void Start()
    {
        // The upgrade and pack-count references are optional, and each is null-checked before use.
        if( upgradeButton != null )
        {
            upgradeButton.onClick.AddListener( UpgradeCard );
        }
    }

    void OnEnable()
    {
        SetSkin();
        Suscribe();
    }

    void OnDisable()
    {
        Unsuscribe();
    }
    #endregion



    #region Private Functions
    void Suscribe()
    {
        if( card == null )
            return;

        card.OnChangeLevel += SetSkin;
        card.OnChangeAmount += SetSkin;
    }

    void Unsuscribe()
    {
        if( card == null )
            return;

        card.OnChangeLevel -= SetSkin;
        card.OnChangeAmount -= SetSkin;
    }

    void SetSkin()
    {
        if( card == null )
            return;

        icon.sprite = card.icon;
        cardName.text = card.cardName;

        // Set Amount
        bar.fillAmount = (float) card.amount / card.GetRequiredAmount();
        amount.text = card.amount + "/" + card.GetRequiredAmount();
        // The progress bar's parent is hidden once the card can be upgraded, except in the
        // open-pack layout, where amountOfCards is set and the bar always shows.
        bar.transform.parent.gameObject.SetActive( ( !card.CanUpgrade() || amountOfCards != null ) );

        // Set Level
        level.text = card.level.ToString();

        // Upgrade
        if( upgradeButton != null )
        {

            upgradeButton.gameObject.SetActive( ( card.CanUpgrade() ) );
        }

        if( upgradeCost != null )
        {

            upgradeCost.text = card.GetRequiredPrice().ToString();
        }
    }

    void UpgradeCard()
    {
        card.Upgrade();
    }
    #endregion
}
