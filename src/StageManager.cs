/*
 * Keeps the saved current stage index. Setting a new value flags showNewStage, fires OnChangeStage
 * and unlocks that stage's items; AutoSetCurrentStage derives the index from the player's rank.
 */
using UnityEngine;

public static class StageManager
{
	public static bool showNewStage = false;
	public delegate void EventHandler();
	public static event EventHandler OnChangeStage;

    private static void NotifyChangeStage()
	{
		if (OnChangeStage != null)
		{
			OnChangeStage();
		}
	}

	public static int currentStage
	{
		get
		{
            return SerializationManager.ReadFileInt("currentStage", 0);
        }

		set
		{                       		
			bool changed = false;           

            // The comparison happens before saving, so reassigning the same index only rewrites
            // it.
            if (SerializationManager.ReadFileInt("currentStage", 0)!= value)
			{
				changed = true; 				
			}
            
            SerializationManager.SaveFile("currentStage", value);
            
            if (changed)
			{
                showNewStage = true;
                NotifyChangeStage();
				UnlockStageItems();
            }            
        }    
    }


    public static StageInfo GetCurrentStage()
    {
        StageInfo s = null;
			
		// Returns null when the saved index is beyond the loaded stage list.
		if(GuiManager.stages.Count > currentStage)			
        {                
            s = GuiManager.stages[currentStage];
        }

        return s;
    }

	public static void AutoSetCurrentStage()
	{		
        int index = 0;
		
        // Walks stages in list order and stops at the first whose rankRequired exceeds the rank,
        // so the list is expected ascending: with requirements 0, 100, 200 and rank 150, index 1
        // is chosen.
        for (int i = 0; i < GuiManager.stages.Count; i++)
        {
            if (GuiManager.stages[i].rankRequired <= GuiManager.rank)
            {
                index = i;
            }
            else
            {
                break;
            }
        }

        currentStage = index;
	}

	
	public static void UnlockStageItems()
    {
		StageInfo stageInfo = GetCurrentStage();
		
		foreach (ItemInfo item in stageInfo.unlockedItems)
        {
            item.unlocked = true;
        }
    }

}
