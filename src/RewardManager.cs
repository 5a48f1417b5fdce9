/*
 * Turns a finished match into rewards: the finishing position from OnEndGame becomes glory points,
 * which scale px, coins, hard coins and rank by the factor fields, a pack is rolled, and the game
 * mode trims the result. GetReward then stores or cashes the pack, applies totals through
 * GuiManager, adds glory points when allowed and raises OnGetReward.
 */
using System;
using UnityEngine;


public class RewardManager : MonoBehaviour
{
	public delegate void EventHandlerRD(RewardData rewardData);
	public static event EventHandlerRD OnGetReward;

	[Serializable]
	public class RewardData
	{
		public int px;
		public int coins;
		public int hardCoins;
		public int rank;
		public int gloryPoints;
		public BoosterPackInfo pack;
		public bool packSaved;						

		public RewardData(int _px, int _coins, int _hardCoins, int _rank, int _gloryPoints, BoosterPackInfo _pack, bool _packSaved = true)
		{
			px = _px;
			coins = _coins;
			hardCoins = _hardCoins;
			rank = _rank;
			gloryPoints = _gloryPoints;
			pack = _pack;
			packSaved = _packSaved;
		}
	}

	[Header("Boosters")]
	public BoosterPackInfo commonPack;
	public BoosterPackInfo rarePack;
	public BoosterPackInfo epicPack;
	[Header("Rates")]
	public int commonRate;
	public int rareRate;
	public int epicRate;
	[Header("Factors")]
	public int pxFactor;
	public int coinsFactor;
	public int hardCoinsFactor;
	public int rankFactor;

	
	public static RewardManager instance;		

	public static void NotifyGetReward(RewardData rewardData)
	{
		if(OnGetReward != null)
		{
			OnGetReward(rewardData);
		}
	}


	void Awake()
	{
		instance = this;
	}


	void OnEnable()
	{
		GuiManager.OnEndGame += EndGame;
	}


	void OnDisable()
	{
		GuiManager.OnEndGame -= EndGame;
	}
    

	void EndGame(int pos)
	{        		
		int gloryPoints = 0;
		
		// First place gives 3 points, second 2, third 1 and any other position 0, which zeroes
		// every scaled reward.
		switch(pos)
		{
			case 1: gloryPoints = 3; break;
			case 2: gloryPoints = 2; break;
			case 3: gloryPoints = 1; break;
			default: gloryPoints = 0; break;
		}

		CalculateReward(gloryPoints);
	}
			
	void CalculateReward(int gloryPoints)
	{		

		// Each reward is its factor times the glory points, e.g. coinsFactor 50 and second place
		// give 100 coins.
		int pointsPx = pxFactor * gloryPoints;		
		int coins = coinsFactor * gloryPoints;		
		int hardCoins = hardCoinsFactor * gloryPoints;
		int rank = (gloryPoints > 0 ? rankFactor : (int)(-rankFactor * 0.5f)) * gloryPoints;
		
		BoosterPackInfo pack = null;

		// The roll is 1 to 100; commonRate and rareRate are cumulative limits, so with 60 and 90 a
		// roll of 75 gives the rare pack and 95 the epic one.
		int roll = UnityEngine.Random.Range(1,101);

		if(roll > 0 && roll <= commonRate)
		{
			pack = commonPack;		
		}
		else if(roll > commonRate && roll <= rareRate)
		{
			pack = rarePack;
		}
		else if(roll > rareRate && roll <= 100)
		{
			pack = epicPack;
		}				

		//send reward data		
		RewardData rewardData;

		if(GuiManager.currentGameMode == GuiManager.GameModes.Championship)
		{
			rewardData = new RewardData(pointsPx, coins, hardCoins, rank, gloryPoints, pack);
		}
		else if(GuiManager.currentGameMode == GuiManager.GameModes.QuickRace)
		{
			rewardData = new RewardData(pointsPx, 0, 0, 0, gloryPoints, null);
		}
		else
		{
			rewardData = new RewardData(0, 0, 0, 0, gloryPoints, null);
		}

		GetReward(rewardData);
	}

	void GetReward(RewardData rewardData)
	{
		int extraCoins = 0;

		if(rewardData.pack != null)        
		{            
			extraCoins = rewardData.pack.valueInCoins;

			foreach (SlotManager s in SlotManager.slotList)
			{                
				// Only the first empty slot receives the pack; with no empty slot the pack's
				// valueInCoins is paid as coins instead.
				if (s.slotState == SlotManager.slotStates.Empty)
				{
                    extraCoins = 0;
                    s.FillSlot(rewardData.pack);
					break;                    
                }				
			}
        }

		// packSaved is true whenever no coins were substituted, including when no pack was rolled.
		rewardData.packSaved = (extraCoins == 0);

        //notify all reward
        GuiManager.coins += (rewardData.coins + extraCoins);
        GuiManager.hardCoins += rewardData.hardCoins;
		GuiManager.rank += rewardData.rank;
        GuiManager.playerPx += rewardData.px;

		// Points are added only while the reward is available and not yet openable, so the total
		// stops growing once the requirement is met.
		if(GloryRewardManager.instance.IsAvailable() && !GloryRewardManager.instance.CanOpen())
        {
            GloryRewardManager.instance.gloryPoints += rewardData.gloryPoints;
        }
		
		NotifyGetReward(rewardData);
	}
}
