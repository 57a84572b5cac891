/*
 * Loads each data set's JSON file from the server folder, hands the text to the set, then calls
 * the callbacks registered under the set's name. Awake registers the manager with cMasterManager,
 * and Start fetches every set on the same object. Update polls the A/B status until the helper
 * reports true. RegisterComponent reaches the manager through the master instance, so it needs
 * that Awake to have run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ElneRex.RemoteData
{
	/// <summary>
	/// Fetches the remote data sets on this object from the server folder and calls the components
	/// registered for each set.
	/// </summary>
	public class cRemoteDataManager : MonoBehaviour
	{
		public string m_ServerFolder;
		[HideInInspector]
		public cRemoteCrossPromoData m_CrossPromoData;
		Dictionary<string, Action<cRemoteData, string>> m_Components = new Dictionary<string, Action<cRemoteData, string>>();
		bool m_bABStatusRefreshed;

		void Awake()
		{
			cMasterManager.GetInstance().m_RemoteDataManager = this;
			m_CrossPromoData = GetComponent<cRemoteCrossPromoData>();
		}

		void Start()
		{
			foreach (cRemoteData remoteData in GetComponents<cRemoteData>())
			{
				Fetch(remoteData);
			}
		}

		void Update()
		{
			// Asked each frame until GameAnalytics can answer.
			if (!m_bABStatusRefreshed)
			{
				m_bABStatusRefreshed = cMasterManager.GetInstance().m_GameAnalyticsHelper.RefreshABStatus();
			}
		}

		public static void RegisterComponent(Action<cRemoteData, string> callback, string name)
		{
			Dictionary<string, Action<cRemoteData, string>> components = cMasterManager.GetInstance().m_RemoteDataManager.m_Components;
			// An unregistered name gives null, and null plus a callback is that callback, so every
			// registration appends.
			components.TryGetValue(name, out Action<cRemoteData, string> registered);
			components[name] = registered + callback;
		}

		public cRemoteData GetRemoteDataSetWithName(string name)
		{
			return Array.Find(GetComponents<cRemoteData>(), remoteData => remoteData.m_Name == name);
		}

		public void Fetch(cRemoteData remoteData)
		{
			string file = Path.Combine(m_ServerFolder, remoteData.GetFileName() + ".json");
			if (!File.Exists(file))
			{
				Debug.Log("Remote data not found: " + file);
				return;
			}
			string json = File.ReadAllText(file);
			// Compared before ProcessData stores the new text, so the first fetch of a set always
			// counts as a change.
			remoteData.m_bDataChanged = json != remoteData.GetJsonString();
			remoteData.ProcessData(json);
			Debug.Log("Remote data fetched: " + file);
			if (m_Components.TryGetValue(remoteData.m_Name, out Action<cRemoteData, string> registered))
			{
				registered(remoteData, remoteData.m_Name);
			}
		}
	}
}
