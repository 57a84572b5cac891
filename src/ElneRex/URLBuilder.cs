/*
 * Builds a Google Play store page address from a bundle id.
 */
namespace ElneRex
{
	public static class URLBuilder
	{
		public static string GetAppInStoreURL(string bundle)
		{
			return "https://play.google.com/store/apps/details?id=" + bundle;
		}
	}
}
