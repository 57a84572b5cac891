/*
 * Save data read from JSON: the completed runs and the pitches, with a check for any unlocked
 * pitch not yet seen.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class cSaveData
{
	[Serializable]
	public class cPitch
	{
		public bool m_bUnlocked;
		public bool m_bSeen;
	}

	public int m_CompletedRuns;
	public List<cPitch> m_Pitches = new List<cPitch>();

	public bool HasAnyPitchBeenUnlockedAndNotSeen()
	{
		return m_Pitches.Exists(pitch => pitch.m_bUnlocked && !pitch.m_bSeen);
	}
}
