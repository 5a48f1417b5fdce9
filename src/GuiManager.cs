/*
 * Holds the player's global game state as static properties backed by SerializationManager keys;
 * each setter saves the value and then fires its change delegate. Asset lists for booster packs,
 * cards, items, skins and stages are loaded from Resources folders on first read and cached, and
 * the lookup helpers search those lists. Setting playerPx can raise playerLevel and setting rank
 * can report an achievement, so these setters do more than save.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GuiManager
{
	public delegate void EventHandler();
	public delegate void EventHandlerInt(int i);
	public static EventHandler OnChangeCoins;
	public static EventHandler OnChangeHardCoins;
	public static EventHandler OnChangePlayerLevel;
	public static EventHandler OnChangePlayerPx;
	public static EventHandler OnChangeRank;
	public static EventHandlerInt OnEndGame;

	public enum GameModes {None, Championship, QuickRace };
	/// <summary>
	/// RewardManager pays full rewards only for Championship and experience only for QuickRace.
	/// </summary>
	public static GameModes currentGameMode = GameModes.None;

	public static void NotifyEndGame(int i)
	{
		if (OnEndGame != null)
		{
			OnEndGame(i);
		}
	}

	public static void NotifyChangeCoins()
	{
		if (OnChangeCoins != null)
		{
			OnChangeCoins();
		}
	}

	public static void NotifyChangeHardCoins()
	{
		if (OnChangeHardCoins != null)
		{
			OnChangeHardCoins();
		}
	}

	public static void NotifyChangePlayerLevel()
	{
		if (OnChangePlayerLevel != null)
		{
			OnChangePlayerLevel();
		}
	}

	public static void NotifyChangePlayerPx()
	{
		if (OnChangePlayerPx != null)
		{
			OnChangePlayerPx();
		}
	}

	public static void NotifyChangeRank()
	{
		if (OnChangeRank != null)
		{
			OnChangeRank();
		}
	}


	/// <summary>
	/// Every read goes to SerializationManager, so coins += x does one read and one save followed
	/// by a single change notification.
	/// </summary>
	public static int coins
	{
		get
		{
			return  SerializationManager.ReadFileInt("coins", 0);
		}
		set
		{
            SerializationManager.SaveFile("coins", value);
            NotifyChangeCoins();
		}
	}

	public static int hardCoins
	{
		get
		{
			return  SerializationManager.ReadFileInt("hardCoins", 0);
		}
		set
		{
            SerializationManager.SaveFile("hardCoins", value);
            NotifyChangeHardCoins();
		}
	}

	public static int rank
	{
		get
		{
			return  SerializationManager.ReadFileInt("rank", 0);
		}
		set
		{            
			SerializationManager.SaveFile("rank", value);
            NotifyChangeRank();

			// The saved rank is read back and compared with the rankRequired of the last stage in
			// the list; once reached, UnlockAllRings is reported again on every later rank change.
			if(SerializationManager.ReadFileInt("rank", 0) >= stages[stages.Count - 1].rankRequired)
			{
				GameServicesManager.instance.ReportAchievement("UnlockAllRings");
			}
        }
	}

	public static int playerLevel
	{
		get
		{
			return 	SerializationManager.ReadFileInt("playerLevel", 1);
		}
		set
		{
            SerializationManager.SaveFile("playerLevel", value);
            NotifyChangePlayerLevel();
		}
	}

	public static int playerPx
	{
		get
		{
			return SerializationManager.ReadFileInt("playerPx", 0);
		}
		set
		{
            SerializationManager.SaveFile("playerPx", value);
            NotifyChangePlayerPx();
            // Level-up is checked after the change notification, so listeners first see the raw
            // experience total.
            CheckLevelUp();
		}
	}

	/// <summary>
	/// Reaching the next level subtracts its cost from playerPx, and that assignment calls
	/// CheckLevelUp again, so large gains cascade: at level 1 with 250 px, level 2 costs 60 leaving
	/// 190, level 3 costs 143 leaving 47, and level 4 at 241 stops it.
	/// </summary>
	public static void CheckLevelUp()
	{
        int nextLevelPx = CalculateRequirePx(playerLevel + 1);

		if(playerPx >= nextLevelPx)
		{
			playerLevel ++;
			playerPx -= nextLevelPx;
		}
	}

	/// <summary>
	/// Same formula as the overload below, applied to the level after the current one.
	/// </summary>
	public static int CalculateRequirePx()
	{
        int nextLevel = playerLevel + 1;
        float r = Mathf.Log10(nextLevel) * nextLevel * 100;
        return System.Convert.ToInt32(r);
	}

    /// <summary>
    /// Cost is 100 × level × log10(level), rounded to the nearest integer: level 2 costs 60, level
    /// 10 costs 1000, and level 1 costs 0.
    /// </summary>
    public static int CalculateRequirePx(int level)
    {
        float r = Mathf.Log10(level) * level * 100;
        return System.Convert.ToInt32(r);
    }

    private static List<BoosterPackInfo> boosterPacksR;
    /// <summary>
    /// Filled from the BoosterPacks Resources folder only while the cache is null; assigning null
    /// forces a reload on the next read, and the lists below behave the same way.
    /// </summary>
    public static List<BoosterPackInfo> boosterPacks
    {
        get
        {
            if (boosterPacksR == null)
            {
                boosterPacksR = new List<BoosterPackInfo>();

                BoosterPackInfo[] all = Resources.LoadAll<BoosterPackInfo>("BoosterPacks");
                for (int i = 0; i < all.Length; i++)
                {
                    boosterPacksR.Add(all[i]);
                }
            }

            return boosterPacksR;
        }
        set
        {
            boosterPacksR = value;
        }
    }

    private static List<CardInfo> cardsR;
    public static List<CardInfo> cards
    {
        get
        {
            if(cardsR == null)
            {
                cardsR = new List<CardInfo>();

                CardInfo[] all = Resources.LoadAll<CardInfo>("Cards");
                for (int i = 0; i < all.Length; i++)
                {
                    cardsR.Add(all[i]);
                }
            }

            return cardsR;
        }
        set
        {
            cardsR = value; 
        }
    }

    private static List<ItemInfo> itemsR;
    public static List<ItemInfo> items
    {
        get
        {
			if(itemsR == null)
			{
				itemsR = new List<ItemInfo>();

                ItemInfo[] all = Resources.LoadAll<ItemInfo>("Items");
                for (int i = 0; i < all.Length; i++)
                {
                    itemsR.Add(all[i]);
                }
			}

            return itemsR;
        }
        set
        {
            itemsR = value;
        }
    }

    private static List<SkinInfo> skinsR;
    public static List<SkinInfo> skins
    {
        get
        {
            if (skinsR == null)
            {
                skinsR = new List<SkinInfo>();

                SkinInfo[] all = Resources.LoadAll<SkinInfo>("Skins");
                for (int i = 0; i < all.Length; i++)
                {
                    skinsR.Add(all[i]);
                }
            }

            return skinsR;
        }
        set
        {
            skinsR = value;
        }
    }

    private static List<StageInfo> stagesR;
    public static List<StageInfo> stages
    {
        get
        {
            if (stagesR == null)
            {
                stagesR = new List<StageInfo>();

                StageInfo[] all = Resources.LoadAll<StageInfo>("Stages");
                for (int i = 0; i < all.Length; i++)
                {
                    stagesR.Add(all[i]);
                }
            }

            return stagesR;
        }
        set
        {
            stagesR = value;
        }
    }

    /// <summary>
    /// Returns the first pack with a matching id, or null when none matches.
    /// </summary>
    public static BoosterPackInfo GetBoosterPackById(string id)
    {
        BoosterPackInfo b = null;

        foreach(BoosterPackInfo bp in boosterPacks)
        {
            if(bp.id == id)
            {
                b = bp;
                break;
            }
        }

        return b;
    }

    public static CardInfo GetCardById(string id)
    {
        CardInfo c = null;

        foreach (CardInfo ci in cards)
        {
            if (ci.id == id)
            {
                c = ci;
                break;
            }
        }

        return c;
    }

    public static ItemInfo GetItemById(string id)
    {
        ItemInfo a = null;

        foreach (ItemInfo ai in items)
        {
            if (ai.id == id)
            {
                a = ai;
                break;
            }
        }

        return a;
    }

    /// <summary>
    /// Only cards with at least one owned copy and the requested rarity qualify; at least one such
    /// card must exist, since the random index is drawn over the filtered list.
    /// </summary>
    public static CardInfo GetRandomUnlockedCardByRarity(CardInfo.Rarities rarity)
    {
        List<CardInfo> filteredCards = new List<CardInfo>();

        foreach (CardInfo ci in cards)
        {
            if (ci.amount > 0 && ci.rarity == rarity)
            {
                filteredCards.Add(ci);
            }
        }

        int index = Random.Range(0, filteredCards.Count);

        return filteredCards[index];
    }

    public static ItemInfo currentCPU;

    /// <summary>
    /// Picks uniformly from all items, which can include the player's own selected boxer.
    /// </summary>
    public static void SelectRandomCPU()
    {
        int index = Random.Range(0, items.Count);
        currentCPU = items[index];
    }

    /// <summary>
    /// Returns the first item whose saved selected flag is true, or null.
    /// </summary>
    public static ItemInfo GetSelectedBoxer()
    {
        ItemInfo ret = null;

        foreach (ItemInfo ai in items)
        {
            if (ai.selected == true)
            {
                ret = ai;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Only broadcasts the finishing position; rewards are computed by OnEndGame subscribers such
    /// as RewardManager.
    /// </summary>
    public static void EndGame(int pos)
    {
        NotifyEndGame(pos);
    }

}
