/*
 * Persists the audio and vibration toggles, each defaulting to true, and raises the single
 * OnChangeSetting event after any of them is set, so listeners such as AudioSetter reread the
 * values they need.
 */
using UnityEngine;

public static class SettingsManager
{
	public delegate void EventHandler();
	public static event EventHandler OnChangeSetting;

	public static bool music
	{
		get
		{
            return SerializationManager.ReadFileBool("music", true);
        }
		set
		{
            SerializationManager.SaveFile("music", value);
            NotifyChangeSetting();
        }
	}

	public static bool soundFx
	{
		get
		{
            return SerializationManager.ReadFileBool("soundFx", true);
        }
		set
		{
			SerializationManager.SaveFile("soundFx", value);
            NotifyChangeSetting();
        }
	}

	public static bool vibration
	{
		get
		{
            return SerializationManager.ReadFileBool("soundFx", true);
        }
		set
		{
			SerializationManager.SaveFile("soundFx", value);
            NotifyChangeSetting();
        }
	}      

    /// <summary>
    /// Fires without saying which setting changed.
    /// </summary>
    public static void NotifyChangeSetting()
	{
		if (OnChangeSetting != null)
		{
			OnChangeSetting();
		}
	}

}
