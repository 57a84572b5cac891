/*
 * Tests the cross-promo player and panel on the example scene: location settings, catalogue
 * filtering and order, the show delay, loop-count playback, taps and the no-ads rule. Results are
 * read from the panel's Animator triggers, the video player, the GameAnalytics stub's design
 * events and Application.lastOpenedURL.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElneRex.RemoteData;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class CrossPromoTests : SceneTest
{
	/// <summary>
	/// The stub Animator keeps the triggers that were set and not reset, so this shows whether Show
	/// or Hide is currently set.
	/// </summary>
	HashSet<string> Triggers { get { return m_Scene.Panel.m_Animator.triggers; } }

	/// <summary>
	/// Calls PlayNextVideo(1) count times and returns the active game name after each call, in play
	/// order.
	/// </summary>
	string[] PlayedGames(int count)
	{
		return Enumerable.Range(0, count).Select(_ =>
		{
			m_Scene.Player.PlayNextVideo(1);
			return m_Scene.Player.GetActiveCatalogGameName();
		}).ToArray();
	}

	[Fact]
	public void Locations_ComeFromTheCrossPromoSection()
	{
		StartScene();
		cCrossPromoVideoLocations.cXProLocationInfo titleScreen = m_Scene.Player.GetLocationInfo("TitleScreen");
		cCrossPromoVideoLocations.cXProLocationInfo gameOver = m_Scene.Player.GetLocationInfo("GameOver");
		Assert.Equal((2, 1), (titleScreen.m_NumberOfLoops, titleScreen.m_NumberOfGames));
		Assert.Equal((-1, 0), (gameOver.m_NumberOfLoops, gameOver.m_NumberOfGames));
		cCrossPromoVideoLocations locations = m_Scene.Player.GetComponent<cCrossPromoVideoLocations>();
		Assert.Equal(new[] { "sport", "puzzle" }, locations.m_RemoteTags);
		Assert.True(locations.m_bDisabledOnNoAds);
	}

	[Fact]
	public void Locations_ASetWithoutTheSectionEmptiesBothLists()
	{
		StartScene();
		// A set with an empty catalogue and no crosspromo section must clear the tags and
		// locations that were read before.
		File.WriteAllText(ServerFile("xpro.json"), "{ \"catalog\": [] }");
		m_Scene.RemoteData.Fetch(m_Scene.RemoteData.m_CrossPromoData);
		cCrossPromoVideoLocations locations = m_Scene.Player.GetComponent<cCrossPromoVideoLocations>();
		Assert.Empty(locations.m_RemoteTags);
		Assert.Empty(locations.m_Locations);
	}

	[Fact]
	public void Catalog_LeavesOutThisGameAndUnwantedTags_InPriorityOrder()
	{
		StartScene();
		// This game and the unwanted tags are left out, and the two games left repeat in priority
		// order.
		Assert.Equal(new[] { "Pocket Keeper", "Tile Drift", "Pocket Keeper" }, PlayedGames(3));
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, "com.example.goalrush", "com.example.pocketkeeper")]
	[InlineData(RuntimePlatform.IPhonePlayer, "com.example.goalrush.ios", "pocketkeeper")]
	public void Catalog_LeavesOutInstalledGames(RuntimePlatform platform, string identifier, string installed)
	{
		// Set before StartScene so the catalogue is built for this platform; the installed id is a
		// bundle id on Android and a URL scheme on iPhone.
		Application.platform = platform;
		Application.identifier = identifier;
		FatApp.GetInstance().InstalledApps.Add(installed);
		StartScene();
		Assert.Equal(new[] { "Tile Drift", "Tile Drift" }, PlayedGames(2));
	}

	[Fact]
	public void Panel_WaitsForTheRunsItsLocationAsksFor()
	{
		StartScene(save: null);
		Frames(3);
		Assert.DoesNotContain("Show", Triggers);
		Assert.False(m_Scene.Video.isPlaying);
	}

	[Fact]
	public void Panel_PlaysAfterTheDelay_ShowsVideoAndGameName_HideStops()
	{
		StartScene();
		Assert.Contains("Show", Triggers);
		Frames(1);
		Assert.False(m_Scene.Video.isPlaying);
		Frames(2);
		// The stub's texture is named after the url, so this is the path of the downloaded copy.
		Assert.Equal(Path.Combine(Application.persistentDataPath, "pocketkeeper.mp4"), m_Scene.Panel.m_VideoImage.texture.name);
		Assert.Equal("Pocket Keeper", m_Scene.Panel.m_GameName.text);
		Assert.Equal("CrossPromo:Shown:TitleScreen:pocketkeeper.mp4", GameAnalytics.designEvents.Last());
		m_Scene.Panel.Hide(true);
		Assert.False(m_Scene.Video.isPlaying);
	}

	[Fact]
	public void Panel_CatalogUpdateShowsAgain_DownloadStartHides()
	{
		StartScene();
		Frames(2);
		m_Scene.Panel.Hide(false);
		m_Scene.Player.UpdateCatalog();
		Assert.Contains("Show", Triggers);
		// Raising the static event directly stands in for a new download, which must leave only
		// Hide set.
		cRemoteCrossPromoData.OnStartDownloadingAssets();
		Assert.Equal(new[] { "Hide" }, Triggers);
		Assert.False(m_Scene.Video.isPlaying);
	}

	[Fact]
	public void Playback_PlaysEachVideoItsLoopCount_ThenTheNext()
	{
		StartScene();
		Frames(2);
		// TitleScreen plays each video twice, so the first loop point keeps Pocket Keeper and the
		// second moves on.
		m_Scene.Video.ReachLoopPoint();
		Assert.Equal("Pocket Keeper", m_Scene.Player.GetActiveCatalogGameName());
		m_Scene.Video.ReachLoopPoint();
		Assert.Equal("Tile Drift", m_Scene.Player.GetActiveCatalogGameName());
		Assert.True(m_Scene.Video.isPlaying);
	}

	[Fact]
	public void Playback_DropsAVideoWhoseFileIsMissing()
	{
		StartScene();
		File.Delete(Path.Combine(Application.persistentDataPath, "pocketkeeper.mp4"));
		Assert.Equal(new[] { "Tile Drift", "Tile Drift" }, PlayedGames(2));
	}

	[Fact]
	public void Playback_ResumingAfterAPauseRefreshesTheCatalog()
	{
		StartScene();
		Frames(2);
		PlayedGames(1);
		FatApp.GetInstance().InstalledApps.Add("com.example.pocketkeeper");
		// OnApplicationPause(false) is the resume; the newly installed Pocket Keeper must then be
		// gone from play.
		m_Scene.Player.gameObject.SendMessage("OnApplicationPause", false);
		Frames(2);
		Assert.Equal("Tile Drift", m_Scene.Player.GetActiveCatalogGameName());
	}

	[Fact]
	public void Tap_LogsThePressAndOpensTheStorePage()
	{
		StartScene();
		Frames(2);
		m_Scene.Button.OnClick();
		Assert.Equal("CrossPromo:Pressed:TitleScreen:pocketkeeper.mp4", GameAnalytics.designEvents.Last());
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.pocketkeeper", Application.lastOpenedURL);
	}

	[Theory]
	[InlineData("1", true)]
	[InlineData("0", false)]
	public void NoAds_NewlyGainedHidesThePanelOnlyUnderTheRule(string rule, bool hides)
	{
		// A value of 1 makes a no-ads purchase hide the panel and block a later Show; 0 leaves the
		// panel alone.
		EditServerFile("xpro.json", "\"noAdsDisables\": 1", "\"noAdsDisables\": " + rule);
		StartScene();
		Frames(2);
		cMasterManager.GetInstance().NoAds.OnPurchaseCompleted();
		Assert.Equal(hides, Triggers.Contains("Hide"));
		m_Scene.Panel.Show();
		Assert.Equal(!hides, Triggers.Contains("Show"));
	}
}
