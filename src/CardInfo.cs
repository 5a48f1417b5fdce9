/*
 * Describes a card asset whose level and owned copy count are saved per card id and raise change
 * events when set. Upgrade spends copies and coins looked up in two tables indexed by the current
 * level, then raises the level by one.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "CardInfo", menuName = "CustomScriptables/CardInfo", order = 2)]
public class CardInfo : ScriptableObject
{
	public delegate void EventHandler();
	public event EventHandler OnChangeLevel;
	public event EventHandler OnChangeAmount;

    public enum Rarities { Common, Rare, Epic, Legendary };
	public enum cardTypes { LEFT, RIGHT, COMBO, DODGE };

    public string id;
    public string cardName;
    public Sprite icon;
	public int price;
    public Rarities rarity;
	public cardTypes cardType;
    public ItemInfo itemOwner;

    /// <summary>
    /// Both tables are indexed by level: at level 1 an upgrade needs 2 copies and 5 coins, at level
    /// 12 it needs 5000 copies and 100000 coins.
    /// </summary>
    int[] amountTable = new int[] { 0, 2, 4, 10, 20, 50, 100, 200, 400, 800, 1000, 2000, 5000 };
    int[] priceTable = new int[] { 0, 5, 20, 50, 150, 400, 1000, 2000, 4000, 8000, 20000, 50000, 100000 };

    public int level
	{
		get
		{
            return SerializationManager.ReadFileInt("level_" + id, 1);            
		}
		set
		{
            SerializationManager.SaveFile("level_" + id, value);
            NotifyChangeLevel();
		}
	}    

	public int amount
	{
		get
        {
            // A card whose owning item is unlocked counts one copy by default before any amount is
            // saved; itemOwner must be assigned.
            int bonus = (itemOwner.unlockedAtStart || itemOwner.unlocked) ? 1 : 0;
            return SerializationManager.ReadFileInt("amount_" + id, bonus);            
		}
		set
		{            
            SerializationManager.SaveFile("amount_" + id, value);
            NotifyChangeAmount();
		}
	}

    public bool CanUpgrade()
    {
        return amount >= GetRequiredAmount();
    }

    public void NotifyChangeLevel()
	{
		if(OnChangeLevel != null)
		{
			OnChangeLevel();
		}
	}

    public void NotifyChangeAmount()
    {
        if (OnChangeAmount != null)
        {
            OnChangeAmount();
        }
    }

    public int GetRequiredAmount()
	{
		return GetRequiredAmount(level);
	}

	/// <summary>
	/// Levels at or past the table length return 0.
	/// </summary>
	public int GetRequiredAmount(int currentLevel)
    {
        int requiredAmount = 0;

        if (currentLevel < amountTable.Length)
        {
            requiredAmount = amountTable[currentLevel];
        }

        return requiredAmount;
	}

    public int GetRequiredPrice()
    {
		return GetRequiredPrice(level);
    }

	public int GetRequiredPrice(int currentLevel)
    {
        int requiredPrice = 0;

        if (currentLevel < priceTable.Length)
        {
            requiredPrice = priceTable[currentLevel];
        }

        return requiredPrice;
    }

    public void Upgrade()
    {
		// With thirteen table entries, level 13 and above have nothing left to look up, so Upgrade
		// stops there.
		if(level >= amountTable.Length)return;
		
		if(amount < GetRequiredAmount())
		{
            MsgManager.SendMsg("You don´t have enought cards.");
            return;
		}

        if (GuiManager.coins < GetRequiredPrice())
        {
			MsgManager.SendMsg("You don´t have enought coins.");
            return;
        }
        
        // Coins are taken before copies and the level; each assignment saves and fires its own
        // change event.
        GuiManager.coins -= GetRequiredPrice();
        amount -= GetRequiredAmount();
        level ++;

		//send analytics info
		AnalyticsManager.instance.SendEvent("Cards", "Upgrade: " + id);
    }
}
