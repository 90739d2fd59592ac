// Stand-in for the Easy Amazon Ads plugin, which can't be had here: only what src/ calls. No ad network is reached:
// it logs each ad that it would show and raises the plugin's events as the ad SDK would.
using System;
using UnityEngine;

public enum AmazonBannerSize { Auto, Standard, Wide, MPU, Leaderboard }
public enum AmazonBannerPlacement { Top, Bottom }

public class AmazonAdProperties {
	public string adType;
	public bool canExpand, canPlayAudio, canPlayVideo;
}

public static class EasyAmazonAdsManager {
	public static event Action<string> onInit, onFailedToInit, onBannerFailedToLoad, onInterstitialFailedToLoad;
	public static event Action<AmazonAdProperties> onBannerLoaded, onInterstitialLoaded;
	public static event Action onBannerExpanded, onBannerCollapsed, onInterstitialDismissed;

	public static AmazonBannerSize bannerSize;
	public static AmazonBannerPlacement bannerPlacement;
	public static int targetAge;
	public static bool isGeolocationEnabled, isFixedSize;
	static bool initialised, bannerShown, interstitialCached;

	public static void Init(string appId, AmazonBannerSize size, AmazonBannerPlacement placement, bool isTestRequest, bool startWithBannerHidden) {
		bannerSize = size;
		bannerPlacement = placement;
		initialised = !string.IsNullOrEmpty(appId);
		if(initialised) onInit?.Invoke("stand-in");
		else onFailedToInit?.Invoke("no app id");
	}

	public static void ShowBanner() {
		if(!initialised) {
			onBannerFailedToLoad?.Invoke("not initialised");
			return;
		}
		bannerShown = true;
		Debug.Log("Amazon banner " + bannerSize + " at " + bannerPlacement + (isFixedSize ? ", fixed size" : ", scaled")
			+ ", target age " + targetAge + ", geolocation " + isGeolocationEnabled);
		onBannerLoaded?.Invoke(new AmazonAdProperties { adType = "banner" });
	}

	public static void RefreshBanner() {
		if(bannerShown) ShowBanner();
	}

	public static void HideBanner() {
		bannerShown = false;
		Debug.Log("Amazon banner hidden");
	}

	public static void CacheInterstitial(bool isTest) {
		interstitialCached = initialised;
		if(initialised) onInterstitialLoaded?.Invoke(new AmazonAdProperties { adType = "interstitial" });
		else onInterstitialFailedToLoad?.Invoke("not initialised");
	}

	public static void ShowInterstitial(bool isTest) {
		if(!interstitialCached) return;
		interstitialCached = false;
		Debug.Log("Amazon interstitial shown");
		onInterstitialDismissed?.Invoke();
	}
}
