/*
 * Restocks every shop item with a random unlocked card of its rarity, once on the very first run
 * and again each time the attached clock's wait of hours finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    public int hours;
    public List<ShopItemManager> items;
    private ClockManager clock;
    void OnEnable()
    {
        // Awake runs before OnEnable, so clock is already set here.
        clock.OnFinishWait += ResetShop;
    }

    void OnDisable()
    {
        clock.OnFinishWait -= ResetShop;
    }

    void Awake()
    {
        GetClock();
    }

    void Start()
    {
        // The flag is persisted, so only the first launch forces a restock.
        if (!SerializationManager.ReadFileBool("shopIsInited", false))
        {
            SerializationManager.SaveFile("shopIsInited", true);
            ResetShop();
        }
    }

    public void GetClock()
    {
        clock = GetComponent<ClockManager>();
        clock.SetTotalTime(hours, 0, 0);
    }
    void ResetShop()
    {
        foreach (ShopItemManager item in items)
        {
            CardInfo card = GuiManager.GetRandomUnlockedCardByRarity(item.rarity);
            item.SetItem(card);
        }
        clock.RestartTime();
    }
}
