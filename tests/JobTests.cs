/*
 * Runs the game's scripts against the stubs and a loopback server, with stdout and stderr captured
 * into one StringWriter, and checks the SDK lines they print, the posted form body and the
 * PlayerPrefs values they leave. xUnit builds a new JobTests for each test, so the constructor and
 * Dispose wrap every test. Most tests drive ServerConnect through post, which sets the server's
 * reply and status and returns only what that one request printed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The scripts share AdsMediator's instance, the PlayerPrefs file and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable {

	// Each of the nine networks turned on by a first reply.
	static readonly string allOn = "<data>" + string.Concat(Array.ConvertAll(
		new string[] { "", "_tapj", "_sponsor", "_nativex", "_flurry", "_appflood", "_getjar", "_appbrain", "_metaps" },
		network => "<force_s" + network + ">0</force_s" + network + "><setting" + network + ">1</setting" + network + ">")) + "</data>";

	/// <summary>
	/// Takes both streams, so an exception that the stub StartCoroutine logs through Debug.LogError
	/// shows up in the text the tests search.
	/// </summary>
	readonly StringWriter console = new StringWriter();
	readonly TextWriter output = Console.Out;
	readonly TextWriter error = Console.Error;
	readonly Server server = new Server();

	/// <summary>
	/// The platform and the mediator are static, so without these resets one test's platform and
	/// flags would reach the next; with the file gone every PlayerPrefs key reads 0.
	/// </summary>
	public JobTests() {
		File.Delete("PlayerPrefs.txt");
		newMediator();
		Application.platform = RuntimePlatform.Android;
		Console.SetOut(console);
		Console.SetError(console);
	}

	public void Dispose() {
		Console.SetOut(output);
		Console.SetError(error);
		server.Dispose();
	}

	/// <summary>
	/// Sets AdsMediator's private static field named instance to null by reflection, so a later
	/// start in the same test does not reuse the mediator of the start before it.
	/// </summary>
	static void newMediator() {
		typeof(AdsMediator).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	/// <summary>
	/// Start is a non-public instance method, as the scripts declare it; an exception it throws
	/// arrives wrapped in a TargetInvocationException.
	/// </summary>
	static void start(MonoBehaviour script) {
		script.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
	}

	/// <summary>
	/// Every Google Play key is set and isAmazon keeps its default, so a test can blank one key or
	/// switch store and see only that change.
	/// </summary>
	MainScript googlePlay() {
		return new MainScript { appID = "app-id", chartBoostAppId = "cb-id", chartBoostAppSig = "cb-sig", tapJoyAppId = "tj-id",
			tapJoyAppSecret = "tj-secret", sponsorPayAppId = "sp-id", flurryAppId = "fl-id", appFloodAppKey = "af-key",
			appFloodSecretKey = "af-secret", getJarAppToken = "gj-token", serverUrl = server.url };
	}

	/// <summary>
	/// The stub StartCoroutine runs the routine to its end before returning, so the captured text
	/// is complete; clearing first keeps earlier output out of it.
	/// </summary>
	string post(string reply, int status = 200) {
		server.reply = reply;
		server.status = status;
		console.GetStringBuilder().Clear();
		ServerConnect connect = new ServerConnect();
		connect.url = server.url;
		new MonoBehaviour().StartCoroutine(connect.getData_POST());
		return console.ToString();
	}

	/// <summary>
	/// Counts non-overlapping occurrences from the length lost by removing them: for "ab" in
	/// "abab", (4 - 0) / 2 = 2.
	/// </summary>
	static int count(string text, string line) {
		return (text.Length - text.Replace(line, string.Empty).Length) / line.Length;
	}

	/// <summary>
	/// Without Splash, AdColony knows no zone, so all 40 Ads starts fall back to Heyzap; once
	/// Splash has configured the zone, each start shows exactly one of the two.
	/// </summary>
	[Fact]
	public void splashStartsHeyzapAndAdColonySoAdsPlaysBoth() {
		for(int i = 0; i < 40; i++) {
			start(new Ads());
		}
		Assert.Equal(40, count(console.ToString(), "HZInterstitialAd.show(default)"));
		Assert.DoesNotContain("AdColony.ShowVideoAd", console.ToString());

		start(new Splash());
		Assert.Contains("HeyzapAds.start(" + HeyzapAds.FLAG_NO_OPTIONS + ")", console.ToString());
		Assert.Contains("AdColony.Configure(version:1.0.0,store:google, YOUR_ADCOLONY_APP_ID, YOUR_ADCOLONY_ZONE_ID)", console.ToString());
		console.GetStringBuilder().Clear();
		for(int i = 0; i < 40; i++) {
			start(new Ads());
		}
		int videos = count(console.ToString(), "AdColony.ShowVideoAd(YOUR_ADCOLONY_ZONE_ID)");
		// Fails only if all 40 starts go the same way.
		Assert.InRange(videos, 1, 39);
		Assert.Equal(40 - videos, count(console.ToString(), "HZInterstitialAd.show(default)"));
	}

	/// <summary>
	/// A blank Flurry key logs the store warning but the post still goes out, with an empty uid,
	/// while the Amazon build posts its own id and passes its own Chartboost keys.
	/// </summary>
	[Fact]
	public void mainScriptChecksTheStoreKeysThenPosts() {
		server.reply = allOn;
		start(googlePlay());
		Assert.Equal("actions=get_data&uid=app-id", server.body);
		Assert.Equal("app-id", AdsMediator.Instance.getAppId());

		MainScript missingKey = googlePlay();
		missingKey.flurryAppId = string.Empty;
		newMediator();
		start(missingKey);
		Assert.Contains("Check AdsMediator keys for Google Play", console.ToString());
		Assert.Equal("actions=get_data&uid=", server.body);

		MainScript amazon = googlePlay();
		amazon.isAmazon = true;
		amazon.appIDAmazon = "amazon-id";
		amazon.chartBoostAppIdAmazon = "cba-id";
		amazon.chartBoostAppSigAmazon = "cba-sig";
		newMediator();
		console.GetStringBuilder().Clear();
		start(amazon);
		Assert.Equal("actions=get_data&uid=amazon-id", server.body);
		Assert.Contains("Chartboost.init(cba-id, cba-sig, , , False)", console.ToString());
		// TapJoy is still started, with both keys empty.
		Assert.Contains("TapjoyPlugin.RequestTapjoyConnect(, )", console.ToString());
		Assert.DoesNotContain("Check AdsMediator keys", console.ToString());
	}

	/// <summary>
	/// Traced: force 0 with setting 1 inits Chartboost and stores sc 1313 and show_chart 1; setting
	/// 0 then leaves the flag on; empty force turns it on and stores sc 2121; after that, the
	/// second post's reply no longer inits, so what earlier replies stored changes the outcome.
	/// </summary>
	[Fact]
	public void replyRulesKeepTheStoredChoiceUnlessForced() {
		Assert.Contains("Chartboost.init", post("<data><force_s>0</force_s><setting>1</setting></data>"));
		Assert.Equal(1313, PlayerPrefs.GetInt("sc"));
		Assert.Equal(1, PlayerPrefs.GetInt("show_chart"));

		post("<data><force_s>0</force_s><setting>0</setting></data>");
		Assert.True(AdsMediator.Instance.getChartBoostState());

		// Empty force text counts as forced on.
		AdsMediator.Instance.setChartBoostState(false);
		post("<data><force_s></force_s><setting>0</setting></data>");
		Assert.True(AdsMediator.Instance.getChartBoostState());
		Assert.Equal(2121, PlayerPrefs.GetInt("sc"));

		Assert.DoesNotContain("Chartboost.init", post("<data><force_s>0</force_s><setting>0</setting></data>"));
		Assert.Equal(1313, PlayerPrefs.GetInt("sc"));
		Assert.Equal(0, PlayerPrefs.GetInt("show_chart"));
	}

	/// <summary>
	/// With no force element the flag set beforehand stands and sc is never written; a reply
	/// missing its closing tag throws an XmlException, which the stub logs, and no network, Flurry
	/// included, starts.
	/// </summary>
	[Fact]
	public void settingWithNoForceLeavesTheFlagAndMalformedXmlInitsNothing() {
		AdsMediator.Instance.setChartBoostState(true);
		Assert.Contains("Chartboost.init", post("<data><setting>0</setting></data>"));
		Assert.Equal(0, PlayerPrefs.GetInt("sc"));

		string text = post("<data><force_s>1</force_s><setting>1</setting>");
		Assert.Contains("XmlException", text);
		Assert.DoesNotContain("Chartboost.init", text);
		Assert.DoesNotContain("flurry", text);
	}

	[Fact]
	public void noReplyOrAnHttpErrorTurnsEveryNetworkOff() {
		// freePort releases the port it finds, so nothing listens there and the connection fails;
		// the second pass gets a 500 from the live server instead.
		string closedPort = "http://127.0.0.1:" + Server.freePort() + "/advertising/engine.php";
		foreach(string url in new string[] { closedPort, server.url }) {
			post(allOn);
			server.status = 500;
			console.GetStringBuilder().Clear();
			MainScript main = googlePlay();
			main.serverUrl = url;
			start(main);
			string text = console.ToString();
			Assert.Contains("error = ", text);
			Assert.Contains("disable flurry", text);
			Assert.DoesNotMatch("Chartboost|Tapjoy|SponsorPay|AppFlood|GetJar|AppBrain", text);
		}
	}

	[Fact]
	public void eachEnabledNetworkStartsWithItsKeysAndAppFloodOnlyOnAndroid() {
		server.reply = allOn;
		start(googlePlay());
		string text = console.ToString();
		Assert.Contains("Chartboost.init(cb-id, cb-sig, , , False)", text);
		Assert.Contains("TapjoyPlugin.RequestTapjoyConnect(tj-id, tj-secret)", text);
		Assert.Contains("SponsorPayPlugin.Start(sp-id, YOUR_SPONSORPAY_USER_ID, YOUR_SPONSORPAY_SECURITY_TOKEN)", text);
		Assert.Contains("init flurry", text);
		Assert.Contains("AppFlood.Initialize(af-key, af-secret, " + AppFlood.AD_ALL + ")", text);
		Assert.Contains("StartUpGameObject.initGetJar(gj-token)", text);
		Assert.Contains("AppBrain.Init()", text);

		Application.platform = RuntimePlatform.LinuxPlayer;
		text = post(allOn);
		Assert.Contains("AppBrain.Init()", text);
		Assert.DoesNotContain("AppFlood", text);
	}

	/// <summary>
	/// The second reply is a 500, which, as the test above shows, turns Chartboost off, so
	/// showChartBoost then prints nothing.
	/// </summary>
	[Fact]
	public void chartBoostShowsOnlyWhileItIsOn() {
		post("<data><force_s>1</force_s><setting>1</setting></data>");
		AdsMediator.Instance.showChartBoost();
		Assert.Contains("Chartboost.showInterstitial(Default)", console.ToString());

		post(string.Empty, 500);
		AdsMediator.Instance.showChartBoost();
		Assert.DoesNotContain("Chartboost.showInterstitial", console.ToString());
	}
}

// A loopback listener that answers every post with the status and reply that a test gives.
class Server : IDisposable {
	/// <summary>
	/// The listener's prefix is the root, so a post to any path under it is answered, not only this
	/// one.
	/// </summary>
	public readonly string url;
	public string reply = string.Empty;
	public int status = 200;
	/// <summary>
	/// Holds the body of the latest request only; each request overwrites it.
	/// </summary>
	public string body = string.Empty;
	readonly HttpListener listener = new HttpListener();

	public Server() {
		string root = "http://127.0.0.1:" + freePort() + "/";
		url = root + "advertising/engine.php";
		listener.Prefixes.Add(root);
		listener.Start();
		Task.Run(serve);
	}

	public static int freePort() {
		// Port 0 lets the system choose a free port; stopping the probe frees it again for the
		// caller.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	async Task serve() {
		while(listener.IsListening) {
			HttpListenerContext context;
			try {
				// Closing the listener in Dispose makes this wait throw, which ends the loop.
				context = await listener.GetContextAsync();
			} catch(Exception) {
				return;
			}
			body = new StreamReader(context.Request.InputStream).ReadToEnd();
			// status and reply are read per request, so a test may change them between posts.
			context.Response.StatusCode = status;
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.OutputStream.Write(bytes);
			context.Response.Close();
		}
	}

	public void Dispose() {
		listener.Close();
	}
}
