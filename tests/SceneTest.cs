using System;
using System.IO;
using ElneRex.RemoteData;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own copy of the remote server folder, a new data folder and a new scene; the
/// game's static events and the stand-ins' settings start afresh.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string m_Server = Directory.CreateTempSubdirectory().FullName;
	protected Scene m_Scene;

	protected SceneTest()
	{
		cCrossPromoVideoPlayer.OnCatalogUpdated = delegate { };
		cCrossPromoVideoPlayer.OnAvailableItemRemoved = delegate { };
		cRemoteCrossPromoData.OnStartDownloadingAssets = delegate { };
		cRemoteCrossPromoData.OnFinishedDownloadingAssets = delegate { };
		GameAnalytics.commandCenterValues = null;
		FatApp.GetInstance().InstalledApps.Clear();
		Application.platform = RuntimePlatform.Android;
		Application.identifier = "com.example.goalrush";
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(m_Server, "data")).FullName;
		Application.streamingAssetsPath = Path.Combine(m_Server, "streaming");
		Time.deltaTime = 0.1f;
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/remote")))
		{
			File.Copy(file, ServerFile(Path.GetFileName(file)));
		}
	}

	public void Dispose()
	{
		Directory.Delete(m_Server, true);
	}

	protected string ServerFile(string name)
	{
		return Path.Combine(m_Server, name);
	}

	protected void EditServerFile(string name, string from, string to)
	{
		File.WriteAllText(ServerFile(name), File.ReadAllText(ServerFile(name)).Replace(from, to));
	}

	/// <summary>Writes the save (none when null), builds the scene and sends Start.</summary>
	protected Scene StartScene(string save = "{\"m_CompletedRuns\": 1}", float canvasWidth = 1280, float canvasHeight = 1704)
	{
		if (save != null)
		{
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "save.json"), save);
		}
		m_Scene = new Scene(m_Server, new Vector2(canvasWidth, canvasHeight));
		m_Scene.Start();
		return m_Scene;
	}

	protected void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			m_Scene.Update();
		}
	}
}
