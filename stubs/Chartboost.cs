// Stand-in for the Chartboost SDK, which can't be had here: only what src/ calls. No ad network is reached:
// it logs each interstitial that it would show.
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class Chartboost {
		public static void showInterstitial(CBLocation location) {
			Debug.Log("Chartboost interstitial shown at " + location);
		}
	}
}
