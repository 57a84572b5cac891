/*
 * Drives one cross-promo video panel for the location in m_Location. It shows only when the shared
 * cCrossPromoVideoPlayer has ads to show and the player has completed enough runs, plays Show/Hide
 * animator triggers, and asks the player to start a video a short delay after showing. Each frame
 * it copies the player's current texture and game name into the UI. Static events from the remote
 * cross-promo data and the player, plus the no-ads store item, hide or re-show the panel while it
 * is active; the subscriptions made in Awake are removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;

public class cCrossPromoVideoDisplay : MonoBehaviour
{
	public RawImage m_VideoImage;
	public Animator m_Animator;
	public TextMeshProUGUI m_GameName;
	/// <summary>
	/// Seconds left before the video requested by Show starts; zero or less means no start is
	/// pending.
	/// </summary>
	private float m_fDelay = 0;
	public string m_Location = "TitleScreen";
	/// <summary>
	/// Loop count handed to PlayNextVideo; -1 makes the player loop the clip with no end, since its
	/// loop counter only counts down from positive values.
	/// </summary>
	int m_iloopingCount = -1;

	bool m_bShowing = true;

	void Awake()
	{
		cButton b = GetComponentInChildren<cButton>(true);
		if (b == null)
		{
			DebugExtensions.LogCrossPromo("Missing button!");
		} else
		{
			b.m_Button = cButton.eButton.CROSS_PROMO_VIDEO_TAPPED;
		}

		if(m_Animator == null)
		{
			m_Animator = GetComponentInChildren<Animator>(true);
		}

		ElneRex.RemoteData.cRemoteCrossPromoData.OnStartDownloadingAssets += OnStartDownloadingAssets;
		cCrossPromoVideoPlayer.OnAvailableItemRemoved += OnAvailableItemRemoved;
		cCrossPromoVideoPlayer.OnCatalogUpdated += OnCatalogUpdated;

		cMasterManager.GetInstance().NoAds.Subscribe(OnRemoveAdsStoreEvent);
	}

	void OnEnable()
	{
		Show();
	}

	void OnDisable()
	{
		Hide(true);
	}

	void OnDestroy()
	{
		ElneRex.RemoteData.cRemoteCrossPromoData.OnStartDownloadingAssets -= OnStartDownloadingAssets;
		cCrossPromoVideoPlayer.OnAvailableItemRemoved -= OnAvailableItemRemoved;
		cCrossPromoVideoPlayer.OnCatalogUpdated -= OnCatalogUpdated;

		cMasterManager.GetInstance().NoAds.Unsubscribe(OnRemoveAdsStoreEvent);

		m_VideoImage.texture = null;
	}


	void Update()
	{
		UpdateDisplay();
		if(m_fDelay > 0)
		{
			m_fDelay -= Time.deltaTime;
			if(m_fDelay <= 0)
			{
				cMasterManager.GetInstance().m_CrossPromoVideoPlayer.PlayNextVideo(m_iloopingCount);
			}
		}
	}

	void UpdateDisplay()
	{
		Texture texture = cMasterManager.GetInstance().m_CrossPromoVideoPlayer.GetVideoTexture();
		m_VideoImage.texture = texture;
		if(m_GameName.text != cMasterManager.GetInstance().m_CrossPromoVideoPlayer.GetActiveCatalogGameName())
		{
			m_GameName.text = cMasterManager.GetInstance().m_CrossPromoVideoPlayer.GetActiveCatalogGameName();
		}
		
	}

	public void Show()
	{
		if (!cMasterManager.GetInstance().m_CrossPromoVideoPlayer.CanShowAds())
		{
			return;
		}
		
	
		DebugExtensions.LogCrossPromo("Trying to show at location: " + m_Location);
		var locInfo = cMasterManager.GetInstance().m_CrossPromoVideoPlayer.GetLocationInfo(m_Location);
		if (locInfo != null)
		{
			// Example: m_NumberOfGames 3 with 2 completed runs stays hidden; at 3 runs it shows.
			if(locInfo.m_NumberOfGames > cMasterManager.GetInstance().m_PlayerSave.GetNumberOfCompletedRuns())
			{
				DebugExtensions.LogCrossPromo("loc info number of games : " + locInfo.m_NumberOfGames + "> completed runs : " + cMasterManager.GetInstance().m_PlayerSave.GetNumberOfCompletedRuns());
				return;
			}
			m_iloopingCount = locInfo.m_NumberOfLoops;
			// A count of 1 plays the clip once and 3 plays it three times before moving on; zero
			// or negative becomes endless looping.
			if(m_iloopingCount <= 0)
			{
				m_iloopingCount = -1;
			}
		} else
		{
			DebugExtensions.LogCrossPromo("cCrossPromoVideoDisplay.cs : locInfo = null");
			return;
		}
		DebugExtensions.LogCrossPromo("Ok to show at location: " + m_Location);
		cMasterManager.GetInstance().m_CrossPromoVideoPlayer.SetLastActiveLocation(m_Location);
		m_Animator.ResetTrigger("Hide");
		m_Animator.SetTrigger("Show");
		m_fDelay = 0.2f;
		m_bShowing = true;
	}

	public void Hide(bool instant)
	{
		if(instant)
		{
			m_Animator.SetTrigger("Reset");
			DebugExtensions.LogCrossPromo("Stop video in hide()");
			// Stops only if this location was the last one to show, so disabling one panel does
			// not cut another panel's video.
			cMasterManager.GetInstance().m_CrossPromoVideoPlayer.StopVideos(m_Location);
			m_bShowing = false;
		} else
		{
			m_Animator.ResetTrigger("Show");
			m_Animator.SetTrigger("Hide");
			m_bShowing = false;
		}
	}


	public void OnTransitionInComplete()
	{

	}

	/// <summary>
	/// After the hide animation ends, the video is stopped unless Show ran again during it.
	/// </summary>
	public void OnTransitionOutComplete()
	{
		if(!m_bShowing)
		{
			cMasterManager.GetInstance().m_CrossPromoVideoPlayer.StopVideos(m_Location);
		}
	}


	public void OnStartDownloadingAssets()
	{
		if(gameObject.activeInHierarchy)
		{
			cMasterManager.GetInstance().m_CrossPromoVideoPlayer.StopVideos(m_Location);
			Hide(false);
		}
	}

	/// <summary>
	/// Hide then Show restarts the delay, and the freshly updated catalog starts again from its
	/// first video.
	/// </summary>
	public void OnCatalogUpdated()
	{
		if (gameObject.activeInHierarchy)
		{
			Hide(false);
			Show();
		}
	}

	public void OnAvailableItemRemoved()
	{
		if(!cMasterManager.GetInstance().m_CrossPromoVideoPlayer.CanShowAds())
		{
			Hide(false);
		}
	}

	void OnRemoveAdsStoreEvent(cSimpleStoreItem.EventType eventType)
	{
		if (eventType == cSimpleStoreItem.EventType.NEWLY_GAINED)
		{
			// Hides once ads can no longer show, as OnAvailableItemRemoved does.
			if (!cMasterManager.GetInstance().m_CrossPromoVideoPlayer.CanShowAds())
			{
				Hide(false);
			}
		}
	}
}
