/*
 * One shop slot whose card, stock and remaining stock price persist through SerializationManager
 * under keys suffixed with id. SetItem stocks it with maxStock copies priced in rising steps, and
 * BuyOneCard and BuyAllStock spend GuiManager coins to add cards, each raising OnChangeProperties.
 * It also relays the current card's amount and level change events as OnChangeProperties,
 * subscribing on enable and whenever the card changes.
 */
using UnityEngine;

public class ShopItemManager : MonoBehaviour
{
    /// <summary>
    /// Suffix of every persisted key, so each shop item needs a distinct id.
    /// </summary>
    public string id;
    public CardInfo.Rarities rarity;
    public int maxStock;

    public string cardId
    {
        get { return SerializationManager.ReadFileString("cardId_" + id, string.Empty); }
        set
        {
            // Stops listening to the previous card before the id is overwritten, so that card's
            // events no longer raise this item's notifications.
            if (SerializationManager.ReadFileString("cardId_" + id, string.Empty) != string.Empty)
            {
                Unsuscribe(GuiManager.GetCardById(SerializationManager.ReadFileString("cardId_" + id, string.Empty)));
            }
            SerializationManager.SaveFile("cardId_" + id, value);
            Suscribe(GuiManager.GetCardById(value));
        }
    }
    public int currentStock
    {
        get { return SerializationManager.ReadFileInt("stock_" + id, 0); }
        set { SerializationManager.SaveFile("stock_" + id, value); }
    }

    public int currentPriceStock
    {
        get { return SerializationManager.ReadFileInt("currentPriceStock_" + id, 0); }
        set { SerializationManager.SaveFile("currentPriceStock_" + id, value); }
    }

    public event EventHandler OnChangeProperties;

    public delegate void EventHandler();

    public void NotifyChangeProperties()
    {
        if (OnChangeProperties != null)
        {
            OnChangeProperties();
        }
    }


    /// <summary>
    /// The price is the base price times one plus the number already sold: with maxStock 3 and a
    /// base of 10, successive buys cost 10, 20 and 30.
    /// </summary>
    public int GetCurrentPriceForOneCard()
    {
        int price = GuiManager.GetCardById(cardId).price;
        int basePrice = price;
        for (int i = 0; i < maxStock - currentStock; i++)
        {
            price += basePrice;
        }
        return price;
    }

    /// <summary>
    /// Sums the prices of buying stock cards one at a time, which is the base times 1+2+…+stock;
    /// stock 3 at a base of 10 totals 60, matching the three single buys.
    /// </summary>
    private int GetCurrentPriceForTotalStock(int stock)
    {
        int price = GuiManager.GetCardById(cardId).price;
        int basePrice = price;
        int total = basePrice;
        for (int i = 0; i < stock - 1; i++)
        {
            price += basePrice;
            total += price;
        }
        return total;
    }

    public void BuyOneCard()
    {
        int buyPrice = GetCurrentPriceForOneCard();
        if (GuiManager.coins >= buyPrice && currentStock > 0)
        {
            GuiManager.coins -= buyPrice;
            GuiManager.GetCardById(cardId).amount++;
            // Subtracting each single price keeps currentPriceStock equal to the sum of the
            // remaining single prices: after the buy at 10, 60 becomes 50, which is 20+30.
            currentPriceStock -= buyPrice;
            currentStock--;
            NotifyChangeProperties();
            AnalyticsManager.instance.SendEvent("Shop", "BuyOne " + cardId, string.Empty, -1);
        }
    }

    public void BuyAllStock()
    {
        // Charges the stored remaining total rather than recomputing prices.
        if (GuiManager.coins >= currentPriceStock && currentStock > 0)
        {
            GuiManager.coins -= currentPriceStock;
            GuiManager.GetCardById(cardId).amount += currentStock;
            currentPriceStock = 0;
            currentStock = 0;
            NotifyChangeProperties();
            AnalyticsManager.instance.SendEvent("Shop", "BuyAll " + cardId, string.Empty, -1);
        }
    }

    public void SetItem(CardInfo card)
    {
        cardId = card.id;
        currentStock = maxStock;
        currentPriceStock = GetCurrentPriceForTotalStock(maxStock);
        NotifyChangeProperties();
    }

    void Suscribe(CardInfo card)
    {
        card.OnChangeAmount += ChangeProperties;
        card.OnChangeLevel += ChangeProperties;
    }
    void Unsuscribe(CardInfo card)
    {
        card.OnChangeAmount -= ChangeProperties;
        card.OnChangeLevel -= ChangeProperties ;
    }
    void ChangeProperties()
    {
        NotifyChangeProperties();
    }

    void OnEnable()
    {
        if (cardId != string.Empty)
        {
            Suscribe(GuiManager.GetCardById(cardId));
        }
    }

    void OnDisable()
    {
        if (cardId != string.Empty)
        {
            Unsuscribe(GuiManager.GetCardById(cardId));
        }
    }

}
