/*
 * Persists the player and team names with defaults New Player and New Team; each setter saves and
 * then fires its own change delegate.
 */
using UnityEngine;

public static class PlayerManager
{
	public delegate void EventHandler();
	public static EventHandler OnChangeName;
	public static EventHandler OnChangeTeam;

	public static string playerName
	{
		get
		{
			return SerializationManager.ReadFileString("playerName", "New Player") ;
		}
		set
		{
			SerializationManager.SaveFile("playerName", value);
            NotifyChangeName();
        }
	}

	public static string teamName
	{
		get
		{
            return SerializationManager.ReadFileString("teamName", "New Team");
        }
		set
		{
            SerializationManager.SaveFile("teamName", value);
            NotifyChangeTeam();
        }
	}

	/// <summary>
	/// The null check skips the call when nobody has subscribed.
	/// </summary>
	public static void NotifyChangeName()
	{
		if (OnChangeName != null)
		{
			OnChangeName();
		}
	}

	public static void NotifyChangeTeam()
	{
		if (OnChangeTeam != null)
		{
			OnChangeTeam();
		}
	}
}
