using UnityEngine;

public class cButton : MonoBehaviour
{
	public enum eButton
	{
		NONE,
		CROSS_PROMO_VIDEO_TAPPED
	}

	public eButton m_Button;

	/// <summary>
	/// Called by the UI button's click.
	/// </summary>
	public void OnClick()
	{
		if (m_Button == eButton.CROSS_PROMO_VIDEO_TAPPED)
		{
			cMasterManager.GetInstance().m_CrossPromoVideoPlayer.OnButtonPressed();
		}
	}
}
