// Stand-in of the MoPub ad SDK (not the SDK): no ad is fetched or drawn. It keeps which
// interstitials are loaded, whether the banner is shown and which interstitial was shown last,
// so a run can see them.
using System.Collections.Generic;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public const string _bannerAdUnitId = "banner";
	public const string _interstitialOnGpEndId = "interstitial-gameplay-end";
	public const string _interstitialOnExit = "interstitial-exit";

	public static readonly HashSet<string> loadedAds = new HashSet<string> ();
	public static bool isBannerReady, isBannerShown;
	public static string lastShownAd;

	public static void initBanner (string adUnitId, MoPubAdPosition position) { isBannerReady = true; }
	public static void loadAd (string adUnitId) { loadedAds.Add (adUnitId); }
	// Only a loaded interstitial shows.
	public static void showAd (string adUnitId)
	{
		if (loadedAds.Contains (adUnitId)) lastShownAd = adUnitId;
	}
	public static void showBanner () { isBannerShown = isBannerReady; }
	public static void hideBanner () { isBannerShown = false; }
}
