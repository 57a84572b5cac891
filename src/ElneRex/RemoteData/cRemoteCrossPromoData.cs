using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ElneRex.RemoteData
{
	/// <summary>
	/// The cross-promo data set: beside the "crosspromo" settings it holds the catalogue of games, whose
	/// videos are downloaded from the server folder each time the set is processed.
	/// </summary>
	public class cRemoteCrossPromoData : cRemoteData
	{
		[Serializable]
		public struct sCatalogItem
		{
			public string m_GameName;
			public string m_AndroidBundleID;
			public string m_iosBundleID;
			public List<string> m_URLSchemes;
			public string m_Video;
			public int m_iPriority;
			public List<string> tags;

			public bool DoesTagExist(string tag)
			{
				return tags.Contains(tag);
			}
		}

		[Serializable]
		class sCatalog
		{
			public List<sCatalogItem> catalog = new List<sCatalogItem>();
		}

		public static Action OnStartDownloadingAssets = delegate { };
		public static Action<bool> OnFinishedDownloadingAssets = delegate { };
		List<sCatalogItem> m_CatalogItems = new List<sCatalogItem>();

		public override void ProcessData(string json)
		{
			base.ProcessData(json);
			m_CatalogItems = JsonUtility.FromJson<sCatalog>(json).catalog;

			OnStartDownloadingAssets();
			bool success = true;
			string serverFolder = GetComponent<cRemoteDataManager>().m_ServerFolder;
			foreach (sCatalogItem item in m_CatalogItems)
			{
				string source = Path.Combine(serverFolder, item.m_Video);
				if (File.Exists(source))
				{
					File.Copy(source, Path.Combine(Application.persistentDataPath, item.m_Video), true);
				}
				else
				{
					success = false;
				}
			}
			OnFinishedDownloadingAssets(success);
		}

		public void GetCatalogItems(ref List<sCatalogItem> items)
		{
			items = new List<sCatalogItem>(m_CatalogItems);
		}

		/// <summary>
		/// Null for a video that is not in the catalogue; the copy embedded in the build when there is
		/// one, else the downloaded file.
		/// </summary>
		public string GetAssetPath(string video, out bool prefabMatch)
		{
			prefabMatch = false;
			if (!m_CatalogItems.Exists(item => item.m_Video == video))
			{
				return null;
			}
			string embedded = Path.Combine(Application.streamingAssetsPath, "Embedded", video);
			if (File.Exists(embedded))
			{
				prefabMatch = true;
				return embedded;
			}
			return Path.Combine(Application.persistentDataPath, video);
		}
	}
}
