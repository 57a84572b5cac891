/*
 * Tests remote data fetching on the example scene: the A/B variant chosen through the
 * GameAnalytics command centre, callbacks and the changed flag, the copying of videos between the
 * download events, and where GetAssetPath looks. Results are compared with the files in the test
 * server folder.
 */
using System.Collections.Generic;
using System.IO;
using ElneRex.RemoteData;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class RemoteDataTests : SceneTest
{
	[Fact]
	public void ABStatus_FetchesTheVariantOnceTheCommandCenterIsReady()
	{
		StartScene();
		cRemoteData remoteData = m_Scene.RemoteData.GetRemoteDataSetWithName("remote_data");
		Frames(1);
		Assert.Equal(File.ReadAllText(ServerFile("remote_data.json")), remoteData.GetJsonString());
		// The next frame's Update refreshes the A/B status; the suffix _b makes the set's file
		// remote_data_b.json.
		GameAnalytics.commandCenterValues = new Dictionary<string, string> { ["ab_remote_data"] = "_b" };
		Frames(1);
		Assert.Equal(File.ReadAllText(ServerFile("remote_data_b.json")), remoteData.GetJsonString());
	}

	[Fact]
	public void ABStatus_AMissingVariantKeepsTheData_NoSetIsNotReady()
	{
		StartScene();
		cRemoteData remoteData = m_Scene.RemoteData.GetRemoteDataSetWithName("remote_data");
		// remote_data_missing.json does not exist, so Fetch returns early and the earlier text
		// stays.
		GameAnalytics.commandCenterValues = new Dictionary<string, string> { ["ab_remote_data"] = "_missing" };
		Frames(1);
		Assert.Equal(File.ReadAllText(ServerFile("remote_data.json")), remoteData.GetJsonString());
		Assert.False(new GameObject("helper without set").AddComponent<cGameAnalyticsHelper>().RefreshABStatus());
	}

	[Fact]
	public void Fetch_CallsTheRegisteredComponents_AndTellsAChangedText()
	{
		StartScene();
		cRemoteData remoteData = m_Scene.RemoteData.GetRemoteDataSetWithName("remote_data");
		var calls = new List<string>();
		cRemoteDataManager.RegisterComponent((data, name) => calls.Add(name + " " + ReferenceEquals(data, remoteData) + " " + data.m_bDataChanged), "remote_data");
		m_Scene.RemoteData.Fetch(remoteData);
		File.WriteAllText(ServerFile("remote_data.json"), "{}");
		m_Scene.RemoteData.Fetch(remoteData);
		// The first fetch reads the same text as the scene's own Start fetch, so changed is False;
		// after the file becomes {} it is True.
		Assert.Equal(new[] { "remote_data True False", "remote_data True True" }, calls);
	}

	[Fact]
	public void Download_CopiesTheVideosBetweenItsEvents_FalseWhenOneIsMissing()
	{
		StartScene();
		string copy = Path.Combine(Application.persistentDataPath, "tiledrift.mp4");
		File.Delete(copy);
		var events = new List<string>();
		cRemoteCrossPromoData.OnStartDownloadingAssets += () => events.Add("start " + File.Exists(copy));
		cRemoteCrossPromoData.OnFinishedDownloadingAssets += success => events.Add("finished " + success + " " + File.Exists(copy));
		m_Scene.RemoteData.Fetch(m_Scene.RemoteData.m_CrossPromoData);
		File.Delete(ServerFile("nightracer.mp4"));
		m_Scene.RemoteData.Fetch(m_Scene.RemoteData.m_CrossPromoData);
		// Deleting nightracer.mp4 from the server makes success False, yet tiledrift.mp4, copied
		// by the first fetch, is still there when the download finishes.
		Assert.Equal(new[] { "start False", "finished True True", "start True", "finished False True" }, events);
	}

	[Fact]
	public void AssetPath_NullOutsideTheCatalog_TheEmbeddedCopyFirst_ElseTheDownload()
	{
		StartScene();
		cRemoteCrossPromoData crossPromoData = m_Scene.RemoteData.m_CrossPromoData;
		// unknown.mp4 is not in the catalogue, so the path is null.
		Assert.Null(crossPromoData.GetAssetPath("unknown.mp4", out bool prefabMatch));
		Assert.Equal(Path.Combine(Application.persistentDataPath, "tiledrift.mp4"), crossPromoData.GetAssetPath("tiledrift.mp4", out prefabMatch));
		Assert.False(prefabMatch);
		// A file under streamingAssetsPath/Embedded now takes precedence over the download and
		// sets prefabMatch.
		string embedded = Path.Combine(Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, "Embedded")).FullName, "tiledrift.mp4");
		File.WriteAllText(embedded, "");
		Assert.Equal(embedded, crossPromoData.GetAssetPath("tiledrift.mp4", out prefabMatch));
		Assert.True(prefabMatch);
	}
}
