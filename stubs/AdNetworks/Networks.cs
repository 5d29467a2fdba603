// Stand-ins for the TapJoy, SponsorPay, AppFlood, GetJar and AppBrain SDKs: each call prints one
// line and nothing goes over the network.
using System;

public static class TapjoyPlugin {
	public static void RequestTapjoyConnect(string appId, string secretKey) {
		Console.WriteLine("TapjoyPlugin.RequestTapjoyConnect(" + appId + ", " + secretKey + ")");
	}
}

public static class AppFlood {
	public const int AD_ALL = 0xFF;

	public static void Initialize(string appKey, string secretKey, int adType) {
		Console.WriteLine("AppFlood.Initialize(" + appKey + ", " + secretKey + ", " + adType + ")");
	}
}

public class StartUpGameObject {
	public void initGetJar(string appToken) {
		Console.WriteLine("StartUpGameObject.initGetJar(" + appToken + ")");
	}
}

namespace SponsorPay {
	public class SponsorPayPlugin {
		public void Start(string appId, string userId, string securityToken) {
			Console.WriteLine("SponsorPayPlugin.Start(" + appId + ", " + userId + ", " + securityToken + ")");
		}
	}

	public static class SponsorPayPluginMonoBehaviour {
		public static SponsorPayPlugin PluginInstance = new SponsorPayPlugin();
	}
}

namespace AppLift {
	public static class AppBrain {
		public static void Init() {
			Console.WriteLine("AppBrain.Init()");
		}
	}
}
