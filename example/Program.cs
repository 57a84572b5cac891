// The start: a console program doing the engine's part. Arguments are key=value (README); a key that is
// not a setting is a GameAnalytics command-centre value.
using System;
using System.Collections.Generic;
using System.IO;
using GameAnalyticsSDK;
using UnityEngine;

// Defaults for the settings; an argument whose key is one of these replaces the value, and any
// other key goes to the command centre.
var settings = new Dictionary<string, string>
{
	["server"] = "stubs/remote",
	["data"] = Path.Combine(Path.GetTempPath(), "crosspromo-example"),
	["identifier"] = "com.example.goalrush",
	["platform"] = "Android",
	["installed"] = "",
	["canvas"] = "1280x1704",
};
var commandCenter = new Dictionary<string, string>();
foreach (string arg in args)
{
	// A limit of two parts keeps any further '=' inside the value.
	string[] pair = arg.Split('=', 2);
	(settings.ContainsKey(pair[0]) ? settings : commandCenter)[pair[0]] = pair[1];
}

// CreateDirectory also returns a folder that already exists. The path must be set before the scene
// is built, since cPlayerSave reads save.json from it during cMasterManager's Awake.
Application.persistentDataPath = Directory.CreateDirectory(settings["data"]).FullName;
Application.identifier = settings["identifier"];
Application.platform = Enum.Parse<RuntimePlatform>(settings["platform"]);
// RemoveEmptyEntries turns the default empty value into no installed apps.
FatApp.GetInstance().InstalledApps.AddRange(settings["installed"].Split(',', StringSplitOptions.RemoveEmptyEntries));
// A non-null dictionary, even an empty one, makes the stub's command centre ready from the first
// frame.
GameAnalytics.commandCenterValues = commandCenter;
string[] canvas = settings["canvas"].Split('x');
var scene = new Scene(settings["server"], new Vector2(float.Parse(canvas[0]), float.Parse(canvas[1])));
Time.deltaTime = 0.1f;

scene.Start();
Print("Start");
for (int frame = 0; frame < 3; frame++)
{
	scene.Update();
}
Print("3 frames");
for (int clip = 1; clip <= 4; clip++)
{
	scene.Video.ReachLoopPoint();
	scene.Update();
	Print("clip end " + clip);
}
scene.Button.OnClick();
Print("panel tapped");
scene.GiftTrigger.AnimationComplete();
Print("gift animation event");
scene.TapToContinue.SetActive(true);
Print("tap to continue active");

void Print(string step)
{
	// Object's implicit bool conversion makes a null texture print as nothing.
	Texture texture = scene.Panel.m_VideoImage.texture;
	Console.WriteLine($"== after {step}: panel '{scene.Panel.m_GameName.text}' showing {(texture ? texture.name : "nothing")}; "
		+ $"new-pitch marker {scene.Marker.activeInHierarchy}; collect button {scene.CollectButton.activeInHierarchy}; "
		+ $"game manager enabled {scene.GameManager.enabled}; privacy screen scale {scene.Privacy.transform.localScale.x}");
}
