/*
 * Describes a playable boxer asset with its skin, card list, moves and base stats, plus saved
 * unlocked and selected flags keyed by id. Selection is broadcast: SelectItem raises the static
 * OnSelectItem with this id, and every enabled ItemInfo asset, subscribed in OnEnable, sets its
 * own selected flag to whether the id matches, leaving only the chosen item selected among
 * subscribers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ItemInfo", menuName = "CustomScriptables/ItemInfo", order = 3)]
public class ItemInfo : ScriptableObject
{        
	public delegate void EventHandlerId(string _id);
	public static event EventHandlerId OnSelectItem;	

	public static void NotifySelectItem(string _id)
	{
		if (OnSelectItem != null)
		{
			OnSelectItem(_id);
		}
	}

	[Header("Setup")]
	public string id;
	public string itemName;		
	public SkinInfo skin;
	public Sprite icon;
	public bool selectedAtStart;
	public bool unlockedAtStart;
	public int priceInHardCoins;
    public List<CardInfo> cards;
	[Header("Moves")]
	public BoxerController.MoveSetup move1;
	public BoxerController.MoveSetup move2;
	public BoxerController.MoveSetup move3;
	[Header("Base Stats")]
	[Range(100, 500)] public int life = 100;
	[Range(1000, 1500)] public int energy = 1000;
	[Range(10, 30)] public int damage = 10;
	[Range(1, 5)] public int rechargeSpeed = 1;

	public bool unlocked
	{
		get
		{
			// An item selected at start also counts as unlocked by default.
			bool defaultValue = unlockedAtStart || selectedAtStart;
			return SerializationManager.ReadFileBool("unlocked_" + id, defaultValue);
		}
		set
		{	
			bool defaultValue = unlockedAtStart || selectedAtStart;
			bool oldValue = SerializationManager.ReadFileBool("unlocked_" + id, defaultValue);
			// AlertManager is told only on a false-to-true change, so unlocking the same boxer
			// again adds nothing.
			if(!oldValue && value)
			{                
                AlertManager.AddBoxer(id);			
			}
    
            SerializationManager.SaveFile("unlocked_" + id, value);
		}
	}

	public bool selected
	{
		get
		{			
            return SerializationManager.ReadFileBool("selected_" + id, selectedAtStart);
		}
		set
		{
            SerializationManager.SaveFile("selected_" + id, value);
		}
	}

	void OnEnable()
	{
		OnSelectItem += CheckSelectSkin;		
	}

	void OnDisable()
	{
		OnSelectItem -= CheckSelectSkin;
	}

	void CheckSelectSkin(string _id)
	{
		selected = (_id == id);
	} 

	public void SelectItem()
	{
		NotifySelectItem(id);
	}
}
