/*
 * Defines a booster pack asset and turns it into drawn rewards: OpenBoosterPack rolls coin
 * amounts, picks one owned card per rarity entry, wraps them with the pack id in a ContentInfo and
 * raises the static OnOpenBoosterPack event, then logs analytics. The pack changes no balances
 * itself; it only reports what was drawn to subscribers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "BoosterPackInfo", menuName = "CustomScriptables/BoosterPackInfo", order = 1)]
public class BoosterPackInfo : ScriptableObject
{
	[Serializable]
	public class ContentSetup
	{
		public CardInfo.Rarities rarity;
		public int amount;

		public ContentSetup(CardInfo.Rarities _rarity, int _amount)
		{
			rarity = _rarity;
			amount = _amount;
		}
	}

	/// <summary>
	/// Pairs one concrete card with how many copies of it the pack gives.
	/// </summary>
	public class CardSetup
	{
		public CardInfo card;
		public int amount;
		
		public CardSetup(CardInfo _card, int _amount)
		{
			card = _card;
			amount = _amount;
		}
	}

	public class ContentInfo
	{
        public string packId;
        public int coins;
        public int hardCoins;
		public List<CardSetup> cards;

		public ContentInfo(string _packId, int _coins, int _hardCoins, List<CardSetup> _cards)
		{
            packId = _packId;
            coins = _coins;
            hardCoins = _hardCoins;
			cards = _cards;
		}
	}

	public delegate void EventHandlerContent(ContentInfo content);
	public static event EventHandlerContent OnOpenBoosterPack;

	public string id;
	public string packName;
	public Sprite icon;
	public int hours;
    public int minCoins;
    public int maxCoins;
	public int minHardCoins;
	public int maxHardCoins;
	public List<ContentSetup> contentSetup;	
	public int valueInCoins;
    public int costInHardCoins;			


	private static void NotifyOpenBoosterPack(ContentInfo content)
    {
        if (OnOpenBoosterPack != null)
        {
            OnOpenBoosterPack(content);
        }
    }


	public void OpenBoosterPack()
	{
        //get rewards
        int coins = UnityEngine.Random.Range(minCoins, maxCoins);
		int hardCoins = UnityEngine.Random.Range(minHardCoins, maxHardCoins);

        //get cards by rarities
		List<CardSetup> cards = new List<CardSetup>();
		for(int i = 0; i < contentSetup.Count; i++)
		{            
			// Each rarity entry draws a single card and repeats it amount times, so an entry of
			// Rare with amount 3 gives three copies of one rare card, not three different cards.
			CardSetup cs = new CardSetup(GuiManager.GetRandomUnlockedCardByRarity(contentSetup[i].rarity), contentSetup[i].amount);            
			cards.Add(cs);
		}

        //content build
		ContentInfo c = new ContentInfo(id, coins, hardCoins, cards);

        //notify all content
        NotifyOpenBoosterPack(c);

		//send analytics info
		AnalyticsManager.instance.SendEvent("BoosterPack", "Open " + id);
	}
	
	/// <summary>
	/// Sums the amounts of all entries, e.g. 3 common plus 1 rare gives 4; an empty setup gives 0.
	/// </summary>
	public int GetAmountOfCards()
	{
		int amount = 0;

		foreach (ContentSetup c in contentSetup)
		{
			amount += c.amount;
		}

		return amount;
	}
}
