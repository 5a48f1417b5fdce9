/*
 * Stage asset with its scene name, required rank, difficulty and linked items and cards;
 * StageManager unlocks its unlockedItems when it becomes current.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "StageInfo", menuName = "CustomScriptables/StageInfo", order = 5)]
public class StageInfo : ScriptableObject
{
	public enum Difficulties { Easy, Medium, Hard}	

	public string id;
	public string stageName;
	public string sceneName;
	public int rankRequired;		
    public Sprite icon;
    public Sprite logo;	
	public List<ItemInfo> unlockedItems;
    public List<CardInfo> unlockedCards;
	public Difficulties difficulty;		
}
