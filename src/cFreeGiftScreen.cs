using UnityEngine;

public class cFreeGiftScreen : MonoBehaviour
{
	public GameObject m_CollectButton;

	/// <summary>
	/// The gift animation has ended: the gift can be collected.
	/// </summary>
	public void AnimationCompleted()
	{
		m_CollectButton.SetActive(true);
	}
}
