/*
 * Shows or hides a marker depending on whether any pitch is unlocked but not yet seen, checking
 * once on enable and then every m_RefreshRate seconds.
 */
using UnityEngine;

public class cNewPitchExclamation : MonoBehaviour
{
    public GameObject m_ExclamationMarker;

    public float m_RefreshRate = 1.0f;

    private float m_Timer;

    private void OnEnable() {
        if( m_ExclamationMarker == null ) {
            return;
        }
        
        m_Timer = 0.0f;
        Refresh();
    }

    private void Update() {
        if( m_ExclamationMarker == null ) {
            return;
        }
        
        m_Timer += Time.deltaTime;

        if( m_Timer >= m_RefreshRate ) {
            // Resetting to zero rather than subtracting drops any overshoot, so successive checks
            // drift slightly later than the rate.
            m_Timer = 0.0f;

        Refresh();
        }
    }

    private void Refresh() {
        bool hasNewPitches = cMasterManager.GetInstance().m_PlayerSave.GetSaveData().HasAnyPitchBeenUnlockedAndNotSeen();
        if( hasNewPitches ) {
            m_ExclamationMarker.SetActive(true);
        }
        else {
            m_ExclamationMarker.SetActive(false);
        }
    }
}
