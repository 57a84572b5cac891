/*
 * Holds the cross-promo settings parsed from the "xpro" remote data set: the tags a catalog item
 * must match, per-location play rules, and whether owning no-ads disables promos. Start links to
 * the set, registers for later updates and parses the current data at once; every full reparse
 * ends by asking the video player to rebuild its catalog. The player and the displays read these
 * values through GetLocationInfo and the public fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using ElneRex.RemoteData;
using ElneRex;
using Facebook.MiniJSON;

public class cCrossPromoVideoLocations : MonoBehaviour
{
	public class cXProLocationInfo
	{
		public int m_NumberOfLoops;
		public int m_NumberOfGames;
		public string name;

		public cXProLocationInfo(string locName, int loops, int numberOfGames)
		{
			m_NumberOfLoops = loops;
			name = locName;
			m_NumberOfGames = numberOfGames;
		}
	};

	private cRemoteData m_RemoteData;
	private string m_RemoteDataName = "xpro";
	[HideInInspector]
	public List<cXProLocationInfo> m_Locations = new List<cXProLocationInfo>();
	[HideInInspector]
	public List<string> m_RemoteTags = new List<string>();
	[HideInInspector]
	public bool m_bDisabledOnNoAds = true;
	[HideInInspector]
	public string m_LastActiveLocation;
	private void Start()
	{
		LinkRemoteData();
	}

	private void LinkRemoteData()
	{
		// get remote data
		if (m_RemoteDataName.Length > 0 && cMasterManager.GetInstance().m_RemoteDataManager)
			m_RemoteData = cMasterManager.GetInstance().m_RemoteDataManager.GetRemoteDataSetWithName(m_RemoteDataName);

		if (m_RemoteData != null)
		{
			// register to receive updates
			cRemoteDataManager.RegisterComponent(OnRemoteDataProcessed, m_RemoteDataName);

			// get data
			OnRemoteDataProcessed(m_RemoteData, m_RemoteDataName);
		}
	}

	public void OnRemoteDataProcessed(cRemoteData remoteData, string dataSetName)
	{
		if (string.Compare(dataSetName, m_RemoteDataName) == 0)
		{
			DebugExtensions.LogCrossPromo("locations remotedata processed started");
			string json = remoteData.GetJsonString();
			if (!string.IsNullOrEmpty(json))
			{
				// Reparses only when the set changed or no locations are held yet, so an empty
				// locations object leads to a parse on every callback.
				if (remoteData.m_bDataChanged || (m_Locations.Count == 0))
				{
					var dict = Json.Deserialize(json) as Dictionary<string, object>;
					// Without a "crosspromo" object both lists are cleared and UpdateCatalog is
					// not called, so the player keeps its current list until it next rebuilds.
					if (dict == null || !dict.ContainsKey("crosspromo"))
					{
						m_RemoteTags.Clear();
						m_Locations.Clear();
						return;
					}
					var crosspromo = dict["crosspromo"] as Dictionary<string, object>;
					var tags = crosspromo["tags"] as List<object>;
					m_RemoteTags.Clear();
					foreach (var tag in tags)
					{
						m_RemoteTags.Add(tag as string);
					}

					var locations = crosspromo["locations"] as Dictionary<string, object>;
					m_Locations.Clear();
					foreach (var iter in locations)
					{
						var locKey = iter.Key;
						var loc = locations[locKey] as Dictionary<string, object>;

						// A missing "videoloops" gives -1, which the display turns into endless
						// looping.
						int loops = -1;
						if (loc.ContainsKey("videoloops"))
						{
							loops = int.Parse(loc["videoloops"].ToString());
						}

						// A missing "gamesplayed" lets the location show from the first run.
						int gamesNeeded = 0;
						if (loc.ContainsKey("gamesplayed"))
						{
							gamesNeeded = int.Parse(loc["gamesplayed"].ToString());
						}

						m_Locations.Add(new cXProLocationInfo(locKey, loops, gamesNeeded));
					}

					// Any value above zero sets the flag, zero or less clears it, and absence
					// keeps the previous value.
					if(crosspromo.ContainsKey("noAdsDisables"))
					{
						int noAdsDisabled = int.Parse(crosspromo["noAdsDisables"].ToString());
						m_bDisabledOnNoAds = (noAdsDisabled > 0);
					}

					cMasterManager.GetInstance().m_CrossPromoVideoPlayer.UpdateCatalog();


					
				}
			}
		}
	}

	/// <summary>
	/// Returns the first entry whose name matches exactly, or null, which makes Show return without
	/// showing.
	/// </summary>
	public cXProLocationInfo GetLocationInfo(string location)
	{
		if(m_Locations.Count <= 0)
		{
			DebugExtensions.LogCrossPromo("locations = 0");
		}
		for (int i = 0; i < m_Locations.Count; ++i)
		{
			
			if (m_Locations[i].name == location)
			{
				
				return m_Locations[i];
			}	
		}
		return null;
	}

	public void SetLastActiveLocation(string location)
	{
		m_LastActiveLocation = location;
	}
}
