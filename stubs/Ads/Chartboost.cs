// Stand-in for the Chartboost ad service: no network. A cached interstitial is only a mark per
// location; showing it uses the mark up and logs that an ad was shown.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation location) { cached.Add(location); }
		public static bool hasInterstitial(CBLocation location) { return cached.Contains(location); }
		public static void showInterstitial(CBLocation location)
		{
			if (cached.Remove(location)) Debug.Log("Chartboost interstitial shown at " + location);
		}
	}
}
