/*
 * Registers with the master manager on Awake, caches the "remote_data" set in Start when it is a
 * cRemoteAssetData, and copies the GameAnalytics Command Center value "ab_remote_data" into that
 * set's variant suffix on request.
 */
using UnityEngine;
using GameAnalyticsSDK;

namespace ElneRex.RemoteData
{
	public class cGameAnalyticsHelper : MonoBehaviour
    {
        cRemoteAssetData m_RemoteAssetData;

        private void Awake()
        {
            cMasterManager.GetInstance().m_GameAnalyticsHelper = this;
        }

        private void Start()
        {
            cRemoteData remoteAssetData = cMasterManager.GetInstance().m_RemoteDataManager.GetRemoteDataSetWithName("remote_data");
            if (remoteAssetData != null && remoteAssetData is cRemoteAssetData)
            {
                m_RemoteAssetData = (cRemoteAssetData)remoteAssetData;
            }
        }

		/// <summary>
		/// Returns false and changes nothing until Command Center is ready and Start has cached the
		/// set; an absent key yields an empty suffix.
		/// </summary>
		public bool RefreshABStatus()
        {
			if (GameAnalytics.IsCommandCenterReady() && m_RemoteAssetData != null)
			{
				string ab = GameAnalytics.GetCommandCenterValueAsString("ab_remote_data", string.Empty);
				m_RemoteAssetData.SetVariantSuffix(ab);
				return true;
			}
			return false;
        }
    }
}
