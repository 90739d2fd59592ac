// The start: plays the host's part, which Unity plays in the game. It builds the game's scene for one ad network,
// runs frames, and shows the final interstitial as the game does at its end.
using System;
using UnityEngine;

public static class Program {

	public static AdsManager Scene(string network) {
		GameObject ads = new GameObject(network == "google" ? "adsChartboost" : "gbnAmazon");
		// AdsManager picks the network by this parent's name, GoogleAds or AmazonAds.
		ads.transform.SetParent(new GameObject(network == "google" ? "GoogleAds" : "AmazonAds").transform);
		if(network == "google") {
			ads.AddComponent<adsChartboost>();
		}
		else {
			gbnAmazon amazon = ads.AddComponent<gbnAmazon>();
			amazon.gbnAppId = "sample-app-id";
			amazon.gbnIsBanner = true;
			amazon.gbnIsInter = true;
		}
		return new GameObject("Game").AddComponent<AdsManager>();
	}

	public static int Main(string[] args) {
		if(args.Length != 1 || (args[0] != "google" && args[0] != "amazon")) {
			Console.WriteLine("usage: dotnet run --project example -- google|amazon");
			return 1;
		}
		AdsManager manager = Scene(args[0]);
		// Three seconds pass the startup interstitial, due after 1 s (Chartboost) or 2.5 s
		// (Amazon).
		Engine.Run(3f);
		manager.ShowAds();
		Engine.Run(2f);
		return 0;
	}
}
