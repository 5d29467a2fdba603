/*
 * Holds, in one lazily created shared instance, the credentials and on/off flags for a set of ad
 * and analytics SDKs. Setters only store values. Each init method reads its network's flag and
 * calls that SDK with the stored credentials only when the flag is true. Flags start false, so the
 * credentials and the flag must both be set before the matching init is called, or the init does
 * nothing. In this program MainScript fills in the credentials, and ServerConnect sets the flags
 * from the server reply and then calls the init methods.
 */
using UnityEngine;
using SponsorPay;

public class AdsMediator {

	/// <summary>
	/// Created on the first read of Instance; every caller going through Instance shares this
	/// object's credentials and flags.
	/// </summary>
	private static AdsMediator instance;

	private string appId = string.Empty;
	private string chartBoostAppId = string.Empty;
	private string chartBoostAppSig = string.Empty;
	private string tapJoyAppId = string.Empty;
	private string tapJoyAppSecret = string.Empty;
	private string sponsorPayId = string.Empty;
	private string flurryAppId = string.Empty;
	private string appFloodAppKey = string.Empty;
	private string appFloodSecretkey = string.Empty;
	private string metApsAppId = string.Empty;
	private string metApsAppKey = string.Empty;
	private string getJarAppToken = string.Empty;

	/// <summary>
	/// Each flag gates its network's init method and stays false until its set...State call, so no
	/// network starts by default.
	/// </summary>
	private bool shoudInitializeChartBoost;
	private bool shoudInitializeTapJoy;
	private bool shoudInitializeSponsorPay;
	private bool shoudInitializeNativeX;
	private bool shoudInitializeFlurry;
	private bool shoudinitializeAppFlood;
	private bool shoudInitializeMetAps;
	private bool shoudInitializeGetJar;
	private bool shoudInitializeAppBrain;

	private int nativeXAppId;
	private SponsorPayPlugin sponsorPayPlugin;

	public AdsMediator() {
	}
	
	/// <summary>
	/// Builds the instance on first access and returns that same object on every later access.
	/// </summary>
	public static AdsMediator Instance {
		get {
			if(instance == null) {
				instance =  new AdsMediator();
			}
			return instance;
		}
	}
	
	public void setAppId(string id){
		appId = id;
	}
	public string getAppId(){
		return appId;
	}

	public void setChartBoostAppId(string id){
		chartBoostAppId = id;
	}
	public void setChartBoostAppSig(string appSig){
		chartBoostAppSig = appSig;
	}
	public void setTapJoyAppId(string id){
		tapJoyAppId = id;
	}
	public void setTapJoySecret(string tapJoySecret){
		tapJoyAppSecret = tapJoySecret;
	}
	public void setSponsorPayAppId(string id){
		sponsorPayId = id;
	}
	public void setNativeXAppId(int appId){
		nativeXAppId = appId;
	}
	public void setFlurryAppId(string key){
		flurryAppId = key;
	}
	public void setAppFloodKeys(string appKey, string secretKey){
		appFloodAppKey = appKey;
		appFloodSecretkey = secretKey;
	}
	public void setMetApsCredentials(string appId, string appKey){
		metApsAppId = appId;
		metApsAppKey = appKey;
	}
	public void setGetJarAppToken(string appToken){
		getJarAppToken = appToken;
	}

	public void setChartBoostState(bool state){
		shoudInitializeChartBoost = state;
	}
	public void setTapJoyState(bool state){
		shoudInitializeTapJoy = state;
	}
	public void setSponsorPayState(bool state){
		shoudInitializeSponsorPay = state;
	}
	public void setNativeXState(bool state){
		shoudInitializeNativeX = state;
	}
	public void setFlurryState(bool state){
		shoudInitializeFlurry = state;
	}
	public void setAppFloodState(bool state){
		shoudinitializeAppFlood = state;
	}
	public void setMetApsState(bool state){
		shoudInitializeMetAps = state;
	}
	public void setGetJarState(bool state){
		shoudInitializeGetJar = state;
	}
	public void setAppBrainState(bool state){
		shoudInitializeAppBrain = state;
	}

	public bool getChartBoostState(){
		return shoudInitializeChartBoost;
	}


	/// <summary>
	/// Passes the stored id and signature, then two empty strings and false as the remaining
	/// arguments; if the stored keys are empty, the SDK receives empty strings too.
	/// </summary>
	public void initChartBoost(){
		if(shoudInitializeChartBoost){
			Chartboost.init(chartBoostAppId, chartBoostAppSig, string.Empty, string.Empty, false);
		}
	}
	public void initTapJoy(){
		if(shoudInitializeTapJoy){
			TapjoyPlugin.RequestTapjoyConnect(tapJoyAppId, tapJoyAppSecret);
		}
	}
	/// <summary>
	/// Keeps the plugin from SponsorPayPluginMonoBehaviour.PluginInstance in sponsorPayPlugin, then
	/// starts it with the stored SponsorPay id.
	/// </summary>
	public void initSponsorPay(){
		if(shoudInitializeSponsorPay){
			sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
			sponsorPayPlugin.Start(sponsorPayId, "YOUR_SPONSORPAY_USER_ID", "YOUR_SPONSORPAY_SECURITY_TOKEN");
		}
	}
	public void initNativeX(){
		if(shoudInitializeNativeX){
		}
	}
	
	public void initFlurry(){
		if(shoudInitializeFlurry){
			Debug.Log("init flurry");
		}else{
			Debug.Log("disable flurry");

		}
	}
	/// <summary>
	/// Even when enabled, AppFlood is initialized only when running on Android; on other platforms
	/// this call does nothing.
	/// </summary>
	public void initAppFlood(){
		if(shoudinitializeAppFlood){
			if(Application.platform == RuntimePlatform.Android){
				AppFlood.Initialize(appFloodAppKey, appFloodSecretkey, AppFlood.AD_ALL);
			}
		}
	}
	public void initMetAps(){
		if(shoudInitializeMetAps){
		}
	}
	/// <summary>
	/// Hands the stored GetJar token to a newly constructed StartUpGameObject on each enabled call.
	/// </summary>
	public void initGetJar(){
		if(shoudInitializeGetJar){
			new StartUpGameObject().initGetJar(getJarAppToken);
		}
	}
	public void initAppBrain(){
		if(shoudInitializeAppBrain){
			AppLift.AppBrain.Init();
		}
	}

	/// <summary>
	/// Uses the same flag as initChartBoost, so an interstitial at the default location is
	/// requested only when ChartBoost was enabled.
	/// </summary>
	public void showChartBoost(){
		if(shoudInitializeChartBoost){
			Chartboost.showInterstitial(CBLocation.Default);
		}
	}

	void Start () {
		
	}
}
