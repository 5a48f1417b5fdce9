using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's save store: each key is one file under Application.persistentDataPath holding its
/// value as XML, so saved values survive a restart. A key never saved reads as its default.
/// </summary>
public static class SerializationManager
{
	static string GetPath(string key)
	{
		return Path.Combine(Application.persistentDataPath, key + ".sav");
	}

	/// <summary>
	/// Works for int, bool, string and any object XmlSerializer handles, such as a List of strings.
	/// </summary>
	public static void SaveFile(string key, object value)
	{
		using (FileStream file = File.Create(GetPath(key)))
		{
			new XmlSerializer(value.GetType()).Serialize(file, value);
		}
	}

	/// <summary>
	/// The value is read as the default's type, so the default must not be null.
	/// </summary>
	public static object ReadFileObject(string key, object defaultValue)
	{
		if (!File.Exists(GetPath(key)))
		{
			return defaultValue;
		}

		using (FileStream file = File.OpenRead(GetPath(key)))
		{
			return new XmlSerializer(defaultValue.GetType()).Deserialize(file);
		}
	}

	public static int ReadFileInt(string key, int defaultValue = 0)
	{
		return (int)ReadFileObject(key, defaultValue);
	}

	public static bool ReadFileBool(string key, bool defaultValue = false)
	{
		return (bool)ReadFileObject(key, defaultValue);
	}

	public static string ReadFileString(string key, string defaultValue)
	{
		return (string)ReadFileObject(key, defaultValue);
	}
}
