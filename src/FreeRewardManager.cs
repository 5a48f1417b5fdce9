/*
 * Gates a free booster pack behind a ClockManager countdown set to boosterPack.hours hours. The
 * pack is available once the clock reaches zero, or at any time before the first open, which is
 * tracked by a saved firstFree flag. Open restarts the clock, opens the pack, sets the flag and
 * raises OnOpen.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeRewardManager : MonoBehaviour {

	public static FreeRewardManager instanceR = null;
	/// <summary>
	/// On first access, the getter finds a FreeRewardManager in the scene and sets up its clock.
	/// </summary>
	public static FreeRewardManager instance {
		get {
			if( instanceR == null ){
				instanceR = FindObjectOfType<FreeRewardManager>();
				instanceR.GetClock();
			}
			return instanceR;
		}
		set {
			instanceR = value;
		}
	}

	public BoosterPackInfo boosterPack;
	private ClockManager clock;

	public delegate void EventHandler();
	public static EventHandler OnOpen;

	void Awake () {
		if( instance == null ) { 
			instance = this; 
			GetClock ();
		}
	}

	void OnDestroy () {
		instance = null;
	}

	public void GetClock(){
		
		clock = GetComponent<ClockManager>();
		clock.SetTotalTime (boosterPack.hours, 0, 0);
		
	}

	public bool IsAvailable () {
		return clock.timeLeft == System.TimeSpan.Zero || !SerializationManager.ReadFileBool( "firstFree", false );
	}

	public bool CanOpen () {
		return IsAvailable ();
	}

	public void Open () {
		if (!CanOpen ()) return;

		clock.RestartTime ();
		boosterPack.OpenBoosterPack ();
		// Once this flag is saved, availability depends only on the clock.
		SerializationManager.SaveFile( "firstFree", true );
		
		NotifyOpen ();
	}

	public static void NotifyOpen(){
		if (OnOpen != null)
			OnOpen ();
	}
}
