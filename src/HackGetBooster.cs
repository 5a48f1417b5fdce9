/*
 * Inspector trigger: ticking getBooster puts the booster into the first empty slot in
 * SlotManager's shared list, then clears the flag.
 */
using UnityEngine;

public class HackGetBooster : MonoBehaviour
{
    public BoosterPackInfo booster;
    public bool getBooster;

    void Update()
    {
        if (getBooster)
        {
            getBooster = false;
            foreach (SlotManager slot in SlotManager.slotList)
            {
                if(slot.slotState == SlotManager.slotStates.Empty)
                {
                    slot.FillSlot(booster);
                    // Only one slot is filled per trigger, and nothing happens if none is empty.
                    break;
                }
            }
        }
    } 
}
