using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using System.IO;
using ElneRex.RemoteData;
using ElneRex;
using System;

[RequireComponent(typeof(VideoPlayer))]
[RequireComponent(typeof(cCrossPromoVideoLocations))]
public class cCrossPromoVideoPlayer : MonoBehaviour
{
	VideoPlayer m_VideoPlayer;

	cCrossPromoVideoLocations m_LocationInfo;

	List<cRemoteCrossPromoData.sCatalogItem> m_CatalogItems = new List<cRemoteCrossPromoData.sCatalogItem>();
	List<cRemoteCrossPromoData.sCatalogItem> m_AvailableVideos = new List<cRemoteCrossPromoData.sCatalogItem>();
	int m_iCurrentVideoIndex;
	int m_iLoopsLeft;
	int m_iLoopCount;
	bool m_bResetOnNextVideo;
	bool m_bFirstVideoPlay = true;
	public static Action OnCatalogUpdated = delegate { };
	public static Action OnAvailableItemRemoved = delegate { };
	string m_GameName = string.Empty;
	void Awake()
	{
		cMasterManager.GetInstance().m_CrossPromoVideoPlayer = this;
		m_VideoPlayer = GetComponent<VideoPlayer>();
		m_VideoPlayer.loopPointReached += OnLoopPointReached;
		m_LocationInfo = GetComponent<cCrossPromoVideoLocations>();
		cRemoteCrossPromoData.OnFinishedDownloadingAssets += OnFinishedDownloadingAssets;
	}

	void OnEnable()
	{
		UpdateCatalog();
	}

	void OnDestroy()
	{
		m_VideoPlayer.loopPointReached -= OnLoopPointReached;
		cRemoteCrossPromoData.OnFinishedDownloadingAssets -= OnFinishedDownloadingAssets;
	}

	public cRemoteCrossPromoData.sCatalogItem GetActiveCatalogItem()
	{
		return m_AvailableVideos[m_iCurrentVideoIndex];
	}

	public string GetActiveCatalogGameName()
	{
		if(m_AvailableVideos.Count > 0)
		{
			return m_AvailableVideos[m_iCurrentVideoIndex].m_GameName;
		}
		return string.Empty;
	}

	void OnLoopPointReached(VideoPlayer vp)
	{
		if (m_iLoopsLeft > 0)
		{
			m_iLoopsLeft--;
			if (m_iLoopsLeft == 0)
			{
				PlayNextVideo(m_iLoopCount);
			} else if (m_iLoopsLeft == 1)
			{
				m_VideoPlayer.isLooping = false;
			}
		}
	}

	string GetStoreURL()
	{
		string bundle = m_AvailableVideos[m_iCurrentVideoIndex].m_AndroidBundleID;
		string url = URLBuilder.GetAppInStoreURL(bundle);
		DebugExtensions.LogCrossPromo("GetStoreURL() - " + url);
		return url;
	}

	void OnApplicationPause(bool paused)
	{
		if(!paused)
		{
			// Make sure catalog is up to date
			UpdateCatalog();

			// Resume video at same position/frame
			if (!string.IsNullOrEmpty(m_VideoPlayer.url))
			{
				m_VideoPlayer.Pause();
				m_VideoPlayer.Play();
			}
		}
	}

	public void UpdateCatalog()
	{
		if(cMasterManager.GetInstance().m_RemoteDataManager.m_CrossPromoData == null)
		{
			return;
		}
		cMasterManager.GetInstance().m_RemoteDataManager.m_CrossPromoData.GetCatalogItems(ref m_CatalogItems);
		m_AvailableVideos.Clear();
		for (int i=0; i<m_CatalogItems.Count; ++i)
		{
			bool bAlreadyInstalled = false;

			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(Application.identifier == m_CatalogItems[i].m_iosBundleID)
				{
					DebugExtensions.LogCrossPromo("This video is for this game!: " + m_CatalogItems[i].m_Video);
					continue;
				}
				for (int scheme = 0; scheme < m_CatalogItems[i].m_URLSchemes.Count; ++scheme)
				{
					if(FatApp.GetInstance().IsAppInstalled(m_CatalogItems[i].m_URLSchemes[scheme]))
					{
						bAlreadyInstalled = true;
						DebugExtensions.LogCrossPromo("Game already installed : " + m_CatalogItems[i].m_iosBundleID);
						break;
					}
				}
			}
			else
			{
				if(Application.identifier == m_CatalogItems[i].m_AndroidBundleID)
				{
					DebugExtensions.LogCrossPromo("This video is for this game!: " + m_CatalogItems[i].m_Video);
					continue;
				}
				if(FatApp.GetInstance().IsAppInstalled(m_CatalogItems[i].m_AndroidBundleID))
				{
					bAlreadyInstalled = true;
					DebugExtensions.LogCrossPromo("Game already installed : " + m_CatalogItems[i].m_AndroidBundleID);
				}
			}

			
			if(!bAlreadyInstalled)
			{
				for (int t = 0; t < m_LocationInfo.m_RemoteTags.Count; ++t)
				{
					if (m_CatalogItems[i].DoesTagExist(m_LocationInfo.m_RemoteTags[t]))
					{
						m_AvailableVideos.Add(m_CatalogItems[i]);
						DebugExtensions.LogCrossPromo("Available video : " + m_CatalogItems[i].m_Video);
						break;
					}
				}
			}
		}
		m_bResetOnNextVideo = true;
		m_iCurrentVideoIndex = 0;
		m_AvailableVideos.Sort((x, y) => x.m_iPriority.CompareTo(y.m_iPriority));
		OnCatalogUpdated();
	}

	public void OnButtonPressed()
	{

		if (m_AvailableVideos.Count > 0)
		{
			cMasterManager.GetInstance().m_AnalyticsManager.LogCrossPromoVideoPressed(m_AvailableVideos[m_iCurrentVideoIndex].m_Video, m_LocationInfo.m_LastActiveLocation);
			Application.OpenURL(GetStoreURL());
		}
	}

	public void StopVideos()
	{
		if (m_VideoPlayer != null)
		{
			m_VideoPlayer.Stop();
		}
	}

	public void StopVideos(string location)
	{
		if (m_LocationInfo.m_LastActiveLocation == location)
		{
			DebugExtensions.LogCrossPromo("Stopping Video player at location: " + location);
			StopVideos();
		}
	}

	public void PlayNextVideo(int loopCount)
	{
		if (m_AvailableVideos.Count <= 0)
		{
			return;
		}
		if (m_bResetOnNextVideo)
		{
			m_bFirstVideoPlay = true;
			m_iCurrentVideoIndex = 0;
			m_bResetOnNextVideo = false;
		}

		if (m_bFirstVideoPlay)
		{
			m_bFirstVideoPlay = false;
		} else
		{
			m_iCurrentVideoIndex++;
			if (m_iCurrentVideoIndex >= m_AvailableVideos.Count)
			{
				m_iCurrentVideoIndex = 0;
			}
		}
	
		m_iLoopsLeft = m_iLoopCount = loopCount;
		if (m_VideoPlayer != null)
		{
			cRemoteCrossPromoData crossPromoData = cMasterManager.GetInstance().m_RemoteDataManager.GetComponent<cRemoteCrossPromoData>();
			bool prefabMatch = false;
			var path = crossPromoData.GetAssetPath(m_AvailableVideos[m_iCurrentVideoIndex].m_Video, out prefabMatch);
			if (path == null)
			{
				DebugExtensions.LogCrossPromo("Asset was null!");
				m_AvailableVideos.RemoveAt(m_iCurrentVideoIndex);
				m_iCurrentVideoIndex--;
				OnAvailableItemRemoved();
				PlayNextVideo(loopCount);
				return;
			}

#if !UNITY_EDITOR
			if (!path.Contains("Embedded") || Application.platform != RuntimePlatform.OSXPlayer)
			{
				if (!File.Exists(path))
				{
					DebugExtensions.LogCrossPromo("File: " + path + " doesnt exist!");
					m_AvailableVideos.RemoveAt(m_iCurrentVideoIndex);
					m_iCurrentVideoIndex--;
					OnAvailableItemRemoved();
					PlayNextVideo(loopCount);
					return;
				}
			}
#endif
			m_GameName = m_AvailableVideos[m_iCurrentVideoIndex].m_GameName;
			m_VideoPlayer.isLooping = (m_iLoopsLeft != 1);
			m_VideoPlayer.url = path;
			m_VideoPlayer.Play();
			DebugExtensions.LogCrossPromo("Playing Video player at location: " + m_LocationInfo.m_LastActiveLocation);
			cMasterManager.GetInstance().m_AnalyticsManager.LogCrossPromoVideoShown(m_AvailableVideos[m_iCurrentVideoIndex].m_Video, m_LocationInfo.m_LastActiveLocation);
		}
	}

	public Texture GetVideoTexture()
	{
		if(m_VideoPlayer.isPlaying)
		{
			return m_VideoPlayer.texture;
		} else
		{
			return null;
		}
		
	}

	public cCrossPromoVideoLocations.cXProLocationInfo GetLocationInfo(string location)
	{
		return m_LocationInfo.GetLocationInfo(location);
	}

	public void SetLastActiveLocation(string location)
	{
		m_LocationInfo.m_LastActiveLocation = location;
	}

	public string GetLastActiveLocation()
	{
		return m_LocationInfo.m_LastActiveLocation;
	}

	public void OnFinishedDownloadingAssets(bool success)
	{
		if(success)
		{
			UpdateCatalog();
		}
	}

	public bool CanShowAds()
	{
		bool enabled = m_AvailableVideos.Count > 0;
		if (enabled && m_LocationInfo.m_bDisabledOnNoAds && cMasterManager.GetInstance().NoAds.Owned)
		{
			DebugExtensions.LogCrossPromo("No ads owned");
			enabled = false;
		}
		return enabled;
	}
}
