using UnityEngine;

/// <summary>
/// Runs the game loop while enabled; tap-to-continue enables it.
/// </summary>
public class cGameManager : MonoBehaviour
{
	void Awake()
	{
		cMasterManager.GetInstance().m_GameManager = this;
	}
}
