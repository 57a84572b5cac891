/*
 * Checks screen behaviour on scenes built by SceneTest: each test starts a scene, drives it
 * through an animation event, a save edit, frame updates or activation, then asserts on scene
 * objects.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
	[Fact]
	public void FreeGift_TheAnimationEventShowsTheCollectButton()
	{
		StartScene();
		m_Scene.GiftTrigger.AnimationComplete();
		Assert.True(m_Scene.CollectButton.activeInHierarchy);
		// No assertion follows, so this passes only if completing a trigger that has no screen
		// throws nothing.
		new GameObject("trigger without screen").AddComponent<cGiftAnimationTrigger>().AnimationComplete();
	}

	[Fact]
	public void NewPitchMarker_FollowsTheSave_WhenEnabledThenEveryRefreshRate()
	{
		StartScene("{\"m_Pitches\": [{\"m_bUnlocked\": true, \"m_bSeen\": false}]}");
		Assert.True(m_Scene.Marker.activeInHierarchy);
		cMasterManager.GetInstance().m_PlayerSave.GetSaveData().m_Pitches[0].m_bSeen = true;
		// With deltaTime at 0.1, nine frames still show the stale marker; the tenth refreshes it.
		Frames(9);
		Assert.True(m_Scene.Marker.activeInHierarchy);
		Frames(1);
		Assert.False(m_Scene.Marker.activeInHierarchy);
	}

	[Theory]
	[InlineData(960, 2272)]
	[InlineData(1280, 1704)]
	public void PrivacyScreen_ScalesBothAxesByTheSmallerRatio(float width, float height)
	{
		StartScene(canvasWidth: width, canvasHeight: height);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1), m_Scene.Privacy.transform.localScale);
	}

	[Fact]
	public void TapToContinue_EnablesTheGameManager()
	{
		StartScene();
		m_Scene.TapToContinue.SetActive(true);
		Assert.True(m_Scene.GameManager.enabled);
	}
}
