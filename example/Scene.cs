// The engine's part, for the start and the tests: builds the scene as the game's prefabs would, wakes
// its objects in order, then sends Start and Update as the engine does.
using System.Collections.Generic;
using ElneRex.RemoteData;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds every object inactive, fills in the components and their references, then activates the
/// kept objects in creation order. Each Awake therefore finds its fields set and the master
/// instance already registered.
/// </summary>
public class Scene
{
	/// <summary>
	/// Only objects that start active, kept in creation order; activation, Start and Update all
	/// follow this order.
	/// </summary>
	readonly List<GameObject> m_Objects = new List<GameObject>();
	public readonly cRemoteDataManager RemoteData;
	public readonly cCrossPromoVideoPlayer Player;
	public readonly VideoPlayer Video;
	public readonly cCrossPromoVideoDisplay Panel;
	public readonly cButton Button;
	public readonly cPrivacyScreen Privacy;
	public readonly cGameManager GameManager;
	public readonly GameObject TapToContinue, CollectButton, Marker;
	public readonly cGiftAnimationTrigger GiftTrigger;

	public Scene(string server, Vector2 canvas)
	{
		// Created first, because its Awake sets the instance that the other components' Awake
		// methods register with.
		Add("Master").AddComponent<cMasterManager>();
		GameObject remote = Add("RemoteData");
		// The order of these data-set components is the manager's fetch order in Start: xpro, then
		// remote_data.
		remote.AddComponent<cRemoteCrossPromoData>().m_Name = "xpro";
		remote.AddComponent<cRemoteAssetData>().m_Name = "remote_data";
		RemoteData = remote.AddComponent<cRemoteDataManager>();
		RemoteData.m_ServerFolder = server;
		Add("GameAnalytics").AddComponent<cGameAnalyticsHelper>();
		Player = Add("CrossPromo").AddComponent<cCrossPromoVideoPlayer>();
		Video = Player.GetComponent<VideoPlayer>();

		GameObject panel = Add("TitleScreen");
		RawImage image = panel.AddComponent<RawImage>();
		TextMeshProUGUI gameName = panel.AddComponent<TextMeshProUGUI>();
		panel.AddComponent<Animator>();
		Button = panel.AddComponent<cButton>();
		Panel = panel.AddComponent<cCrossPromoVideoDisplay>();
		Panel.m_VideoImage = image;
		Panel.m_GameName = gameName;

		Add("Canvas").AddComponent<CanvasScaler>().referenceResolution = canvas;
		Privacy = Add("PrivacyScreen").AddComponent<cPrivacyScreen>();
		GameManager = Add("GameManager").AddComponent<cGameManager>();
		// Disabled before activation, so waking it sends Awake but not OnEnable.
		GameManager.enabled = false;
		// Left out of m_Objects: nothing on it wakes until the host activates it, and it never
		// gets Start or Update.
		TapToContinue = Add("TapToContinue", false);
		TapToContinue.AddComponent<cTapToContinue>();

		GameObject gift = Add("FreeGift");
		cFreeGiftScreen giftScreen = gift.AddComponent<cFreeGiftScreen>();
		giftScreen.m_CollectButton = CollectButton = Add("CollectButton", false);
		GiftTrigger = gift.AddComponent<cGiftAnimationTrigger>();
		GiftTrigger.m_FreeGiftScreen = giftScreen;
		Add("NewPitch").AddComponent<cNewPitchExclamation>().m_ExclamationMarker = Marker = Add("Marker", false);

		foreach (GameObject go in m_Objects)
		{
			go.SetActive(true);
		}
	}

	/// <summary>A new object, inactive until the whole scene is built; those that start active are kept.</summary>
	GameObject Add(string name, bool startsActive = true)
	{
		GameObject go = new GameObject(name);
		// The stub's objects start active; switching this one off at once keeps the components
		// added next from waking early.
		go.SetActive(false);
		if (startsActive)
		{
			m_Objects.Add(go);
		}
		return go;
	}

	public void Start()
	{
		Send("Start");
	}

	public void Update()
	{
		Send("Update");
	}

	void Send(string message)
	{
		foreach (GameObject go in m_Objects)
		{
			// enabled is not checked, so a disabled component such as the game manager still
			// receives Start and Update.
			if (go.activeInHierarchy)
			{
				go.SendMessage(message);
			}
		}
	}
}
