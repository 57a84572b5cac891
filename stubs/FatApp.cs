// Stand-in for the FatApp device bridge: an app counts as installed when the host has put its id
// (Android bundle id or iOS URL scheme) in InstalledApps.
using System.Collections.Generic;

public class FatApp
{
	static readonly FatApp s_Instance = new FatApp();
	public readonly List<string> InstalledApps = new List<string>();

	public static FatApp GetInstance() { return s_Instance; }

	public bool IsAppInstalled(string id) { return InstalledApps.Contains(id); }
}
