/*
 * Registers itself with the master manager, then scales itself uniformly so a 640x1136 layout fits
 * the canvas reference resolution.
 */
using UnityEngine;

public class cPrivacyScreen : MonoBehaviour
{
    private Vector2 m_CanvasScale;

    Vector3 m_NewScale;
    Vector3 m_InitialResScale = new Vector3(640, 1136, 1);

    private void Awake()
    {
        cMasterManager.GetInstance().PrivacyScreen = this;
    }

    private void Start()
    {
        cGetUIReferenceRes.GetReferenceResolution(ref m_CanvasScale);

        m_NewScale.x = m_CanvasScale.x / m_InitialResScale.x;
        m_NewScale.y = m_CanvasScale.y / m_InitialResScale.y;

        // The smaller ratio keeps the aspect and fits both axes: a 1280x1136 reference gives x 2
        // and y 1, so the scale is 1.
        if (m_NewScale.x < m_NewScale.y)
        {
            this.transform.localScale = new Vector3(m_NewScale.x, m_NewScale.x, 1);
        }
        else
        {
            this.transform.localScale = new Vector3(m_NewScale.y, m_NewScale.y, 1);
        }
    }
}
