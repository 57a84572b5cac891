/*
 * Holds the one instance through which the game's scripts reach each other; GetInstance gives null
 * until a cMasterManager has woken. Its Awake also creates the store item, the analytics manager
 * and the save, which reads save.json.
 */
using UnityEngine;
using ElneRex.RemoteData;

/// <summary>
/// The game's hub: the other scripts register themselves here in their Awake.
/// </summary>
public class cMasterManager : MonoBehaviour
{
	static cMasterManager s_Instance;

	public cGameAnalyticsHelper m_GameAnalyticsHelper;
	public cRemoteDataManager m_RemoteDataManager;
	public cCrossPromoVideoPlayer m_CrossPromoVideoPlayer;
	public cGameManager m_GameManager;
	public cPrivacyScreen PrivacyScreen;
	public cSimpleStoreItem NoAds;
	public cPlayerSave m_PlayerSave;
	public cAnalyticsManager m_AnalyticsManager;

	public static cMasterManager GetInstance()
	{
		return s_Instance;
	}

	void Awake()
	{
		s_Instance = this;
		NoAds = new cSimpleStoreItem();
		m_PlayerSave = new cPlayerSave();
		m_AnalyticsManager = new cAnalyticsManager();
	}
}
