// Stand-in for the AdColony SDK: each call prints one line and nothing goes over the network.
// A video is available only for a zone that Configure named.
using System;
using System.Collections.Generic;

public static class AdColony {
	static readonly HashSet<string> zones = new HashSet<string>();

	public static void Configure(string appVersion, string appId, string[] zoneIds) {
		Console.WriteLine("AdColony.Configure(" + appVersion + ", " + appId + ", " + string.Join(" ", zoneIds) + ")");
		zones.UnionWith(zoneIds);
	}

	public static bool IsVideoAvailable(string zoneId) {
		return zones.Contains(zoneId);
	}

	public static void ShowVideoAd(string zoneId) {
		Console.WriteLine("AdColony.ShowVideoAd(" + zoneId + ")");
	}
}
