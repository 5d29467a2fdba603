// Stand-in for the Heyzap SDK: each call prints one line and nothing goes over the network.
using System;

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(int flags) {
		Console.WriteLine("HeyzapAds.start(" + flags + ")");
	}
}

public static class HZInterstitialAd {
	public static void show(string tag) {
		Console.WriteLine("HZInterstitialAd.show(" + tag + ")");
	}
}
