/*
 * Runs one research slot that holds a booster pack, times it on an attached clock, and pays out
 * its reward. Its booster id and finished flag persist per slotId, while a single persisted
 * slotWorking key is shared by all slots, so only one slot can be working at a time. StateSetter
 * derives the visible slotState from these values. A state change fires the static OnChangeState,
 * which every enabled slot listens to, so all slots recompute together.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class SlotManager : MonoBehaviour
{
    [Header("Setup")]
    public string slotId;

    [Header("References")]
    public static List<SlotManager> slotList;
    ClockManager clock;

    public slotStates slotStateR;
    public slotStates slotState
    {
        get
        {
            return slotStateR;
        }
        set
        {
            // Notifying only on a real change stops the StateSetter calls set off by OnChangeState
            // from re-notifying once the states settle.
            bool change = slotStateR != value;
            slotStateR = value;
            if (change)
            {
                NotifyChange();
            }
        }
    }

    public string boosterPackInfoId
    {
        get { return SerializationManager.ReadFileString("booster_" + slotId, "none"); }
        set { SerializationManager.SaveFile("booster_" + slotId, value); }
    }

    /// <summary>
    /// Persisted under the bare slotId; setting it to true also frees the shared working key, so
    /// another slot can start.
    /// </summary>
    bool finished
    {
        get { return SerializationManager.ReadFileBool(slotId, false); }
        set
        {
            SerializationManager.SaveFile(slotId, value);
            if (value)
            {
                slotWorking = "none";
            }
        }
    }

    string slotWorking
    {
        get { return SerializationManager.ReadFileString("slotWorking", "none"); }
        set
        {
            SerializationManager.SaveFile("slotWorking", value);
            if (value == slotId)
            {
                clock.RestartTime();
            }
        }
    }

    public bool IsWorking()
    {
        return slotWorking == slotId;
    }
    public bool IsAvailable()
    {
        return boosterPackInfoId == "none";
    }

    /// <summary>
    /// A slot is startable when no slot is working and this slot holds a booster.
    /// </summary>
    public bool CanBeStarted()
    {
        return slotWorking == "none" && !IsAvailable();
    }

    void StartSlot()
    {
        slotWorking = slotId;
        clock.RestartTime();
        // The delay is the pack's hours times 3600, plus one: a 2-hour pack passes 7201.
        NotificationsManager.CreateNotification(slotId, "Your research is ready!", "You can already collect your reward.", GuiManager.GetBoosterPackById(boosterPackInfoId).hours * 3600 + 1);
    }

    public void SlotButtton()
    {
        // Claiming is checked first; otherwise only a startable slot acts, and the early returns
        // skip the state refresh.
        if (finished)
        {
            OpenBoosterPack();
        }
        else
        {
            if (IsWorking())
            {
                return;
            }
            else if (CanBeStarted())
            {
                StartSlot();
            }
            else
            {
                return;
            }
        }
        StateSetter();
    }

    void StateSetter()
    {
        if (finished)
        {
            slotState = slotStates.Claim;
        }
        else if (IsWorking())
        {
            slotState = slotStates.Working;
        }
        else if (CanBeStarted())
        {
            slotState = slotStates.Start;
        }
        else if (IsAvailable())
        {
            slotState = slotStates.Empty;
        }
        else
        {
            slotState = slotStates.Locked;
        }

        AlertManager.NotifyAlert();
    }

    void SlotFinish()
    {
        // The clock event ends research only for the slot marked as working.
        if (!IsWorking()) { return; }
        finished = true;
        StateSetter();
    }

    public void FillSlot(BoosterPackInfo booster)
    {
        boosterPackInfoId = booster != null ? booster.id : "none";
        InitClock();
        StateSetter();
    }

    void OpenBoosterPack()
    {
        // GetReward looks up the pack by boosterPackInfoId, so it must run before the id is reset
        // to none.
        finished = false;
        GetReward();
        boosterPackInfoId = "none";
        slotWorking = "none";
        StateSetter();
        NotificationsManager.CancelNotification(slotId);
    }

    public void OpenNow()
    {
        if (GuiManager.hardCoins < CalculatePriceToOpenNow())
            return;

        GuiManager.hardCoins -= CalculatePriceToOpenNow();
        OpenBoosterPack();
    }

    void GetReward()
    {
        GuiManager.GetBoosterPackById(boosterPackInfoId).OpenBoosterPack();
    }

    void InitList()
    {
        if (slotList == null)
        {
            slotList = new List<SlotManager>();
        }
        slotList.Add(this);
    }

    void DestroyList()
    {
        // Destroying any slot drops the shared list for all slots; slots that start later build a
        // new one.
        slotList = null;
    }

    public delegate void EventHandler();
    public static event EventHandler OnChangeState;

    public static void NotifyChange()
    {
        if (OnChangeState != null)
            OnChangeState();

    }

    public int CalculatePriceToOpenNow()
    {
        // Convert.ToInt32 rounds to the nearest minute, with ties going to even: 90.5 minutes left
        // costs 90.
        return Convert.ToInt32(clock.timeLeft.TotalMinutes);
    }

    public enum slotStates
    {
        Empty,
        Start,
        Working,
        Claim,
        Locked
    }

    void InitClock()
    {
        // Empty slots keep their clock as it is; otherwise the total time is the pack's hours.
        if (IsAvailable() || boosterPackInfoId == "none") { return; }
        int timeRequire = GuiManager.GetBoosterPackById(boosterPackInfoId).hours;
        clock.SetTotalTime(timeRequire, 0, 0);
    }

    void OnEnable()
    {
        InitClock();
        clock.OnFinishWait += SlotFinish;
        OnChangeState += StateSetter;
    }

    void OnDisable()
    {
        clock.OnFinishWait -= SlotFinish;
        OnChangeState -= StateSetter;
    }

    void OnDestroy()
    {
        DestroyList();
    }

    void Awake()
    {
        clock = GetComponent<ClockManager>();
        InitClock();
    }

    void Start()
    {
        InitList();
        // Announces the new slot so every enabled slot, this one included, recomputes its state.
        NotifyChange();
    }
}
