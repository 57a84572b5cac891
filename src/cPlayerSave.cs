using System.IO;
using UnityEngine;

/// <summary>
/// The player's progress, read from save.json in the persistent data folder; a new save when there is none.
/// </summary>
public class cPlayerSave
{
	cSaveData m_SaveData = new cSaveData();

	public cPlayerSave()
	{
		string path = Path.Combine(Application.persistentDataPath, "save.json");
		if (File.Exists(path))
		{
			m_SaveData = JsonUtility.FromJson<cSaveData>(File.ReadAllText(path));
		}
	}

	public int GetNumberOfCompletedRuns()
	{
		return m_SaveData.m_CompletedRuns;
	}

	public cSaveData GetSaveData()
	{
		return m_SaveData;
	}
}
