/*
 * A shop button that trades price hard coins for amount energy. SetSkin shows the offer and tints
 * the price red when the balance is short. BuyAction is wired to the Button on the same object; it
 * rechecks the balance and does nothing when it is too low.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassicItemShopSetter : MonoBehaviour
{
    #region Reference Variables
    [Header("Item Setup")]
    public int amount;
    public int price;
    public Sprite icon;

    [Header("UI References")]
    public Text amountLab;
    public Text priceLab;
    public Image iconImg;
    #endregion



    #region Monobehaviour
    void Start()
    {
        GetComponent<Button>().onClick.AddListener( BuyAction );
    }

    void OnEnable()
    {
        SetSkin();
        // Redrawn on hard coin changes so the price turns red or white as the balance moves.
        GuiManager.OnChangeHardCoins += SetSkin;
    }

    void OnDisable()
    {
        GuiManager.OnChangeHardCoins -= SetSkin;
    }
    #endregion



    #region Local Methods
    void SetSkin()
    {
        amountLab.text = "+" + amount;
        priceLab.text = price.ToString();
        priceLab.color = ( GuiManager.hardCoins < price ) ? Color.red : Color.white;
        iconImg.sprite = icon;
    }

    void BuyAction()
    {
        if( GuiManager.hardCoins < price )
            return;

        // With 25 hard coins and a price of 10, the balance becomes 15 and energy grows by amount.
        GuiManager.hardCoins -= price;
        EnergySetter.energyAmount += amount;
    }
    #endregion
}
