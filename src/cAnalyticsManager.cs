/*
 * Sends cross-promo design events to GameAnalytics, named CrossPromo:Shown or CrossPromo:Pressed,
 * followed by the location and the video.
 */
using GameAnalyticsSDK;

public class cAnalyticsManager
{
	public void LogCrossPromoVideoShown(string video, string location)
	{
		GameAnalytics.NewDesignEvent("CrossPromo:Shown:" + location + ":" + video);
	}

	public void LogCrossPromoVideoPressed(string video, string location)
	{
		GameAnalytics.NewDesignEvent("CrossPromo:Pressed:" + location + ":" + video);
	}
}
