// Stand-in for the Chartboost SDK: each call prints one line and nothing goes over the network.
using System;

public enum CBLocation {
	Default
}

public static class Chartboost {
	public static void init(string appId, string appSignature, string googleAppId, string googleAppSignature, bool isAmazon) {
		Console.WriteLine("Chartboost.init(" + appId + ", " + appSignature + ", " + googleAppId + ", " + googleAppSignature + ", " + isAmazon + ")");
	}

	public static void showInterstitial(CBLocation location) {
		Console.WriteLine("Chartboost.showInterstitial(" + location + ")");
	}
}
