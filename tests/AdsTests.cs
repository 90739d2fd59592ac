/*
 * Drives the ad scripts through the scripted engine and checks only what they print. Each test
 * builds objects, runs frames with Engine.Run, sometimes queues a GUI click with Engine.Click, and
 * then counts text in the captured console output. Debug.Log writes to the console, so redirecting
 * the console makes every log line countable. Engine and the Amazon class keep static state, so
 * each test depends on the constructor resetting the scene first.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stand-ins hold static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsTests {
	/// <summary>
	/// Once the constructor redirects the console, this collects everything written to it,
	/// including every Debug.Log line.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	/// <summary>
	/// xUnit creates a new instance for each test, so every test starts with an empty scene, no
	/// started behaviours, no pending coroutines and its own log.
	/// </summary>
	public AdsTests() {
		Engine.Clear();
		Console.SetOut(log);
	}

	/// <summary>
	/// Regex.Escape makes the text match literally, so the result is the number of non-overlapping
	/// occurrences in everything logged so far.
	/// </summary>
	int Count(string text) { return Regex.Matches(log.ToString(), Regex.Escape(text)).Count; }

	static gbnAmazon Amazon(string appId) {
		gbnAmazon amazon = new GameObject("gbnAmazon").AddComponent<gbnAmazon>();
		amazon.gbnAppId = appId;
		return amazon;
	}

	[Theory]
	[InlineData("GoogleAds", "google")]
	[InlineData("AmazonAds", "amazon")]
	[InlineData("Level", "")]
	public void AdsManagerPicksTheNetworkInTheScene(string network, string adsType) {
		new GameObject(network);
		AdsManager manager = new GameObject("Game").AddComponent<AdsManager>();
		Engine.Run(0.1f);
		Assert.Equal(adsType, manager.AdsType);
	}

	[Theory]
	[InlineData("google")]
	[InlineData("amazon")]
	public void ShowAdsShowsOneFinalInterstitialThroughThePickedNetwork(string network) {
		AdsManager manager = Program.Scene(network);
		Engine.Run(3f);
		// Clearing here drops whatever the first three seconds logged, so only the output of the
		// two ShowAds calls and the frames after them is counted.
		log.GetStringBuilder().Clear();
		manager.ShowAds();
		// The second call must add nothing: both asserts below expect exactly one final
		// interstitial and exactly one network interstitial.
		manager.ShowAds();
		Engine.Run(2f);
		Assert.Equal(1, Count("SHOW FINAL INTERSTETIAL"));
		Assert.Equal(1, Count((network == "google" ? "Chartboost" : "Amazon") + " interstitial shown"));
	}

	[Fact]
	public void ChartboostShowsOneStartupInterstitialAfterOneSecond() {
		new GameObject("adsChartboost").AddComponent<adsChartboost>();
		Engine.Run(0.9f);
		Assert.Equal(0, Count("Chartboost interstitial shown"));
		Engine.Run(2f);
		Assert.Equal(1, Count("Chartboost interstitial shown"));
	}

	[Theory]
	[InlineData(true, 2)]
	[InlineData(false, 0)]
	public void ChartboostShowsAnInterstitialEveryShowDelayInGame(bool showInGame, int inGame) {
		adsChartboost chartboost = new GameObject("adsChartboost").AddComponent<adsChartboost>();
		chartboost.showInGame = showInGame;
		// Over 5 seconds with a delay of 2, the test expects two in-game shows on top of the
		// startup one, or none when showInGame is off.
		chartboost.ShowDelay = 2;
		Engine.Run(5f);
		Assert.Equal(inGame, chartboost.showNum);
		Assert.Equal(1 + inGame, Count("Chartboost interstitial shown"));
	}

	[Theory]
	[InlineData("sample-app-id", "Amazon Ads API ready: ")]
	[InlineData("", "Amazon Ads API failed to initialise: ")]
	public void AmazonInitsOnStart(string appId, string message) {
		Amazon(appId);
		Engine.Run(0.1f);
		Assert.Equal(1, Count(message));
	}

	[Theory]
	[InlineData(true, "Amazon banner Standard at Top")]
	[InlineData(false, "Amazon banner Standard at Bottom")]
	public void AmazonShowsTheBannerOnce(bool top, string banner) {
		gbnAmazon amazon = Amazon("sample-app-id");
		amazon.gbnIsBanner = true;
		amazon.gbnBannerTop = top;
		Engine.Run(1f);
		Assert.Equal(1, Count(banner));
		Assert.Equal(1, Count("Banner successfully loaded"));
	}

	[Fact]
	public void AmazonShowsTheStartupInterstitialAfterTwoAndAHalfSeconds() {
		Amazon("sample-app-id").gbnIsInter = true;
		// At 0.02 s per frame, 2.4 s is 120 frames, which is still too early, and 2.6 s is late
		// enough, so the show must fall between them.
		Engine.Run(2.4f);
		Assert.Equal(1, Count("Interstitial successfully loaded"));
		Assert.Equal(0, Count("Amazon interstitial shown"));
		Engine.Run(0.2f);
		Assert.Equal(1, Count("Amazon interstitial shown"));
	}

	[Fact]
	public void AmazonShowInCachesThenShowsAnInterstitial() {
		gbnAmazon amazon = Amazon("sample-app-id");
		Engine.Run(0.1f);
		amazon.ShowIn();
		// The interstitial must not be shown 1.7 s after ShowIn, but must be shown by 1.8 s.
		Engine.Run(1.7f);
		Assert.Equal(1, Count("Interstitial successfully loaded"));
		Assert.Equal(0, Count("Amazon interstitial shown"));
		Engine.Run(0.1f);
		Assert.Equal(1, Count("Amazon interstitial shown"));
		Assert.Equal(1, amazon.showNum);
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void AmazonTestWindowShowsACachedInterstitialAndABanner(bool test, int shown) {
		Amazon("sample-app-id").gbnTest = test;
		// A click lasts one frame because Run clears it after each frame, and each Run(0.1f)
		// covers 5 frames. The first Show click comes before anything is cached, so the Amazon
		// stub's ShowInterstitial returns without showing, and only the second Show click shows.
		// With gbnTest off, the test expects none of the buttons to have any effect.
		foreach(string button in new[] { "Show cached interstitial", "Cache an interstitial", "Show cached interstitial", "Create 728x90 banner, bottom-center" }) {
			Engine.Click(button);
			Engine.Run(0.1f);
		}
		Assert.Equal(shown, Count("Amazon interstitial shown"));
		Assert.Equal(shown, Count("Interstitial dismissed"));
		Assert.Equal(shown, Count("Amazon banner Leaderboard at Bottom"));
	}
}
