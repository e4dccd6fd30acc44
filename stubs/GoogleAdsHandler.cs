// Stand-in for the Google Ads plug-in: no ad service here, it only keeps whether the banner shows.
public static class GoogleAdsHandler
{
	public static bool bannerShown;

	public static void ShowBanner() => bannerShown = true;

	public static void HideBanner() => bannerShown = false;
}
