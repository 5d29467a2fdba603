/*
 * Unity component whose inspector fields hold ad keys for a Google Play build and an Amazon build.
 * On Start it checks the key set chosen by isAmazon and copies it into AdsMediator. It then starts
 * the coroutine that asks the server which networks to enable.
 */
using UnityEngine;

public class MainScript : MonoBehaviour {

	public bool isAmazon;

	public string appID = string.Empty;
	public string appIDAmazon = string.Empty;
	
	public string chartBoostAppId = string.Empty;
	public string chartBoostAppSig = string.Empty;

	public string chartBoostAppIdAmazon = string.Empty;
	public string chartBoostAppSigAmazon = string.Empty;

	public string tapJoyAppId = string.Empty;
	public string tapJoyAppSecret = string.Empty;

	public string sponsorPayAppId = string.Empty;
	public string flurryAppId = string.Empty;
	public string appFloodAppKey = string.Empty;
	public string appFloodSecretKey = string.Empty;
	public string metApsAppId = string.Empty;
	public string metApsAppkey = string.Empty;
	public string getJarAppToken = string.Empty;
	public int nativeXAppId = 0;

	// The advertising server's address, when it is not ServerConnect's own.
	public string serverUrl = string.Empty;

	void Start () {
		if(!isAmazon){
			// If any one of these six keys is empty, an error is logged and nothing is copied; the
			// TapJoy, SponsorPay and MetAps keys are not checked and may be copied empty.
			if(appID == string.Empty || chartBoostAppId == string.Empty || chartBoostAppSig == string.Empty
			   || getJarAppToken == string.Empty || appFloodAppKey == string.Empty || flurryAppId == string.Empty){
				Debug.LogError("Check AdsMediator keys for Google Play");
			}else{
				AdsMediator.Instance.setAppId(appID);
				AdsMediator.Instance.setChartBoostAppId(chartBoostAppId);
				AdsMediator.Instance.setChartBoostAppSig(chartBoostAppSig);
				AdsMediator.Instance.setTapJoyAppId(tapJoyAppId);
				AdsMediator.Instance.setTapJoySecret(tapJoyAppSecret);
				AdsMediator.Instance.setSponsorPayAppId(sponsorPayAppId);
				AdsMediator.Instance.setFlurryAppId(flurryAppId);
				AdsMediator.Instance.setAppFloodKeys(appFloodAppKey, appFloodSecretKey);
				AdsMediator.Instance.setMetApsCredentials(metApsAppId, metApsAppkey);
				AdsMediator.Instance.setGetJarAppToken(getJarAppToken);
			}
		}else{
			// The Amazon branch checks and copies only the app id and the ChartBoost keys; every
			// other credential stays at AdsMediator's empty default.
			if(appIDAmazon == string.Empty ||  chartBoostAppIdAmazon == string.Empty || chartBoostAppSigAmazon == string.Empty){
				Debug.LogError("Check AdsMediator keys for Amazon");
			}else{
				AdsMediator.Instance.setAppId(appIDAmazon);
				AdsMediator.Instance.setChartBoostAppId(chartBoostAppIdAmazon);
				AdsMediator.Instance.setChartBoostAppSig(chartBoostAppSigAmazon);
			}
		}

		ServerConnect serverConnect = new ServerConnect();
		// An empty serverUrl keeps ServerConnect's built-in endpoint.
		if(serverUrl != string.Empty){
			serverConnect.url = serverUrl;
		}
		// getData_POST reads the app id from AdsMediator as soon as it starts, so the copying
		// above must come first; if the key check failed, the request goes out with an empty uid.
		StartCoroutine(serverConnect.getData_POST());
	}
	
	void Update () {
	
	}
}
