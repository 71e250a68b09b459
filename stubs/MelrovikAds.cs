// Stand-in for the MelrovikAds ad and analytics service: no ad network is reached and no ad is
// shown; each request is logged through Debug.Log.
using UnityEngine;

namespace SelteMex
{
	public class MelrovikAds
	{
		public static void getInterestitial (string placement) { Debug.Log ("Interstitial: " + placement); }
		public static void logScreen (string screen) { Debug.Log ("Screen: " + screen); }
	}
}
