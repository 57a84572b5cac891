// Stand-in for the GameAnalytics SDK: the command centre's values come from the host (not ready until it
// sets them); design events are printed and kept, not sent.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static Dictionary<string, string> commandCenterValues;
		public static readonly List<string> designEvents = new List<string>();

		public static bool IsCommandCenterReady() { return commandCenterValues != null; }

		public static string GetCommandCenterValueAsString(string key, string defaultValue)
		{
			return commandCenterValues.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void NewDesignEvent(string eventName)
		{
			designEvents.Add(eventName);
			Console.WriteLine("Design event: " + eventName);
		}
	}
}
