/*
 * Holds one static player record and stores it with BinaryFormatter in playerData.dat under the
 * app's persistent data path. Saving overwrites the file, and loading replaces playerData only
 * when deserialisation succeeds.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;

public class DataManager
{
	public static PlayerData playerData = new PlayerData();

	private static string GetPlayerDataFileName()
	{
		return Application.persistentDataPath + "/playerData.dat";
	}

	/// <summary>
	/// Saves data to persistent device
	/// </summary>
	public static void SavePlayerData()
	{
		var bf = new BinaryFormatter();
		using (var file = File.Open(GetPlayerDataFileName(), FileMode.Create))
		{
			bf.Serialize(file, playerData);
		}
	}

	public static bool ExistsSave()
	{
		string path = GetPlayerDataFileName();
		return File.Exists(path);
	}

	public static void DeleteSave()
	{
		string path = GetPlayerDataFileName();
		File.Delete(path);
		// Deleting the save also resets the record in memory.
		playerData = new PlayerData();
	}

	public static void LoadPlayerData()
	{
		string path = GetPlayerDataFileName();
		if (File.Exists(path))
		{
			var bf = new BinaryFormatter();
			var file = File.Open(path, FileMode.Open);
			try
			{
				playerData = (PlayerData)bf.Deserialize(file);
				file.Close();
			}
			catch (Exception)
			{
				// A file that fails to deserialise is closed and deleted, and the current
				// playerData is left unchanged.
				if (file != null)
				{
					file.Close();
				}

				File.Delete(path);
			}
		}
	}

}
