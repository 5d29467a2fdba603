/*
 * Fetches per-network ad settings from a server and applies them. getData_POST posts the app id;
 * on success parseXml turns the XML reply into AdsMediator flags and then calls every init method.
 * On a request error it switches the networks off and calls their init methods, which then skip
 * the SDKs. Each network's choice is stored in PlayerPrefs, so once an unforced setting is
 * recorded, later runs reuse it instead of the server's value. getData_POST must run as a
 * coroutine from a MonoBehaviour, as MainScript does.
 */
using UnityEngine;
using System.Collections;

using System.Xml;

//---------------------------------------------------------
//Class is used to connect PHP CLASS, POST MESSAGES
//---------------------------------------------------------
public class ServerConnect {
	
	/// <summary>
	/// Default endpoint; a caller may assign another url before starting getData_POST.
	/// </summary>
	public string url = "http://203.0.113.10/advertising/engine.php";
	
	//POST method using WWWForm.
	public IEnumerator getData_POST(){
		WWWForm form = new WWWForm();
		
		// The request carries two fields: actions set to get_data, and uid set to the app id held
		// by AdsMediator, which is empty if MainScript's key check failed.
		form.AddField("actions", "get_data");
		form.AddField("uid", AdsMediator.Instance.getAppId());

		WWW www = new WWW(url, form);
		// Suspends until the request completes; nothing below runs before then.
		yield return www;

		// A null error only means the transfer worked. The body must still be well-formed XML,
		// since LoadXml throws on anything else and the init calls at the end of parseXml are then
		// not reached.
		if (www.error == null){
			parseXml(www.text);
		}else{
			Debug.Log("error = " + www.error);
			// Each network is switched off before its init call, so the init only skips the SDK;
			// initFlurry logs that it is disabled.
			AdsMediator.Instance.setChartBoostState(false);
			AdsMediator.Instance.initChartBoost();
			AdsMediator.Instance.setTapJoyState(false);
			AdsMediator.Instance.initTapJoy();
			AdsMediator.Instance.setSponsorPayState(false);
			AdsMediator.Instance.initSponsorPay();
			AdsMediator.Instance.setFlurryState(false);
			AdsMediator.Instance.initFlurry();
			AdsMediator.Instance.setGetJarState(false);
			AdsMediator.Instance.initGetJar();
			AdsMediator.Instance.setAppBrainState(false);
			AdsMediator.Instance.initAppBrain();
			AdsMediator.Instance.setAppFloodState(false);
			AdsMediator.Instance.initAppFlood();
			AdsMediator.Instance.setNativeXState(false);
			AdsMediator.Instance.initNativeX();
		}		
	}

	void parseXml(string xmlStr){
		Debug.Log (xmlStr);
		XmlDocument xmldoc = new XmlDocument ();
		// With no resolver, LoadXml does not fetch DTDs or external entities referenced by the
		// reply.
		xmldoc.XmlResolver = null;
		xmldoc.LoadXml (xmlStr);

		// A value of -1 means the network's force element has not been seen yet. A setting element
		// met while the value is still -1 neither enables nor records anything; it can only reuse
		// an already locked choice. Each force element must therefore come before its setting
		// element. These values persist across all data elements.
		int forceSheduleChartBoost = -1;
		int forceSheduleTapjoy = -1;
		int forceSheduleSponsorPay = -1;
		int forceSheduleFlurry = -1;
		int forceSheduleAppFlood = -1;
		int forceSheduleGetJar = -1;
		int forceSheduleAppBrain = -1;
		int forceSheduleMetaps = -1;
		int forceSheduleNativeX = -1;
		// Scans every data element in document order; a later element with the same name overrides
		// an earlier one.
		foreach (XmlNode dataNode in xmldoc.GetElementsByTagName ("data")) {
			foreach (XmlNode Node in dataNode.ChildNodes) {
				// Only the exact text 0 means not forced; any other text, including empty, counts
				// as forced.
				if (Node.Name == "force_s") {
					if (Node.InnerText == "0") {
						forceSheduleChartBoost = 0;
					} else {
						forceSheduleChartBoost = 1;
					}
				}
				if (Node.Name == "setting") {
					// Worked trace: on the first run sc is unset, so GetInt returns 0. With force
					// 0 and setting 1, it stores sc=1313 and show_chart=1 and enables ChartBoost.
					// On later runs sc is 1313, so the server's setting is ignored and the stored
					// show_chart decides.
					if (PlayerPrefs.GetInt ("sc") != 1313 && forceSheduleChartBoost == 0) {
						PlayerPrefs.SetInt ("sc", 1313);
						if (Node.InnerText == "1") {
							PlayerPrefs.SetInt ("show_chart", 1);
							AdsMediator.Instance.setChartBoostState(true);
						} else {
							PlayerPrefs.SetInt ("show_chart", 0);
							AdsMediator.Instance.setChartBoostState(false);
						}
					}	else if(PlayerPrefs.GetInt ("sc") == 1313){
						if (PlayerPrefs.GetInt ("show_chart") == 1) {
							AdsMediator.Instance.setChartBoostState(true);
						} else {
							AdsMediator.Instance.setChartBoostState(false);
						}
					}
					// Forcing enables the network regardless of the setting and rewrites sc to
					// 2121, which clears the lock. The next reply with force 0 is then applied and
					// locked again. A force element without any setting element enables nothing.
					if (forceSheduleChartBoost == 1) {
						PlayerPrefs.SetInt ("sc", 2121);
						AdsMediator.Instance.setChartBoostState(true);
					}
				}

				// TapJoy follows the same rules with the keys st and show_tap.
				if (Node.Name == "force_s_tapj") {
					if (Node.InnerText == "0") {
						forceSheduleTapjoy = 0;
					} else {
						forceSheduleTapjoy = 1;
					}
				}
				if (Node.Name == "setting_tapj") {
					if (PlayerPrefs.GetInt ("st") != 1313 && forceSheduleTapjoy == 0) {
						PlayerPrefs.SetInt ("st", 1313);
						if (Node.InnerText == "1") {
							PlayerPrefs.SetInt ("show_tap", 1);
							AdsMediator.Instance.setTapJoyState(true);
						} else {
							PlayerPrefs.SetInt ("show_tap", 0);
							AdsMediator.Instance.setTapJoyState(false);
						}
					}	else if(PlayerPrefs.GetInt ("st") == 1313){
						if (PlayerPrefs.GetInt ("show_tap") == 1) {
							AdsMediator.Instance.setTapJoyState(true);
						} else {
							AdsMediator.Instance.setTapJoyState(false);
						}
					}
					if (forceSheduleTapjoy == 1) {
						PlayerPrefs.SetInt ("st", 2121);
						AdsMediator.Instance.setTapJoyState(true);
					}
				}

				// SponsorPay follows the same rules with the keys ssp and show_sponsor.
				if (Node.Name == "force_s_sponsor") {
					if (Node.InnerText == "0") {
						forceSheduleSponsorPay = 0;
					} else {
						forceSheduleSponsorPay = 1;
					}
				}
				if (Node.Name == "setting_sponsor") {
					if (PlayerPrefs.GetInt ("ssp") != 1313 && forceSheduleSponsorPay == 0) {
						PlayerPrefs.SetInt ("ssp", 1313);
						if (Node.InnerText == "1") {
							PlayerPrefs.SetInt ("show_sponsor", 1);
							AdsMediator.Instance.setSponsorPayState(true);
						} else {
							PlayerPrefs.SetInt ("show_sponsor", 0);
							AdsMediator.Instance.setSponsorPayState(false);
						}
					}else if(PlayerPrefs.GetInt ("ssp") == 1313){
						if (PlayerPrefs.GetInt ("show_sponsor") == 1) {
							AdsMediator.Instance.setSponsorPayState(true);
						} else {
							AdsMediator.Instance.setSponsorPayState(false);
						}
					}
					if (forceSheduleSponsorPay == 1) {
						PlayerPrefs.SetInt ("ssp", 2121);
						AdsMediator.Instance.setSponsorPayState(true);
					}
				}

				// NativeX follows the same rules with the keys snx and show_nativex.
				if (Node.Name == "force_s_nativex") {
					if (Node.InnerText == "0") {
						forceSheduleNativeX = 0;
					} else {
						forceSheduleNativeX = 1;
					}
				}
				if (Node.Name == "setting_nativex") {
					if (PlayerPrefs.GetInt ("snx") != 1313 && forceSheduleNativeX == 0) {
						PlayerPrefs.SetInt ("snx", 1313);
						if (Node.InnerText == "1") {
							PlayerPrefs.SetInt ("show_nativex", 1);
							AdsMediator.Instance.setNativeXState(true);
						} else {
							PlayerPrefs.SetInt ("show_nativex", 0);
							AdsMediator.Instance.setNativeXState(false);
						}
					}else if(PlayerPrefs.GetInt ("snx") == 1313){
						if (PlayerPrefs.GetInt ("show_nativex") == 1) {
							AdsMediator.Instance.setNativeXState(true);
						} else {
							AdsMediator.Instance.setNativeXState(false);
						}
					}
					if (forceSheduleNativeX == 1) {
						PlayerPrefs.SetInt ("snx", 2121);
						AdsMediator.Instance.setNativeXState(true);
					}
				}

				// Flurry follows the same rules with the keys sfl and show_flurry.
				if (Node.Name == "force_s_flurry") {
					if (Node.InnerText == "0") {
						forceSheduleFlurry = 0;
					} else {
						forceSheduleFlurry = 1;
					}
				}
				if (Node.Name == "setting_flurry") {
					if (PlayerPrefs.GetInt ("sfl") != 1313 && forceSheduleFlurry == 0) {
						PlayerPrefs.SetInt ("sfl", 1313);
						if (Node.InnerText == "1") {
							PlayerPrefs.SetInt ("show_flurry", 1);
							AdsMediator.Instance.setFlurryState(true);
						} else {
							PlayerPrefs.SetInt ("show_flurry", 0);
							AdsMediator.Instance.setFlurryState(false);
						}
					}else if(PlayerPrefs.GetInt ("sfl") == 1313){
						if (PlayerPrefs.GetInt ("show_flurry") == 1) {
							AdsMediator.Instance.setFlurryState(true);
						} else {
							AdsMediator.Instance.setFlurryState(false);
						}
					}
					if (forceSheduleFlurry == 1) {
						PlayerPrefs.SetInt ("sfl", 2121);
						AdsMediator.Instance.setFlurryState(true);
					}
				}

				// AppFlood follows the same rules with the keys saf and show_appflood; even when
				// enabled, its init only acts on Android.
				if (Node.Name == "force_s_appflood") {
					if (Node.InnerText == "0") {
						forceSheduleAppFlood = 0;
					} else {
						forceSheduleAppFlood = 1;
					}
				}
				if (Node.Name == "setting_appflood") {
					if (PlayerPrefs.GetInt ("saf") != 1313 && forceSheduleAppFlood == 0) {
						PlayerPrefs.SetInt ("saf", 1313);
						if (Node.InnerText == "1") {
							PlayerPrefs.SetInt ("show_appflood", 1);
							AdsMediator.Instance.setAppFloodState(true);
						} else {
							PlayerPrefs.SetInt ("show_appflood", 0);
							AdsMediator.Instance.setAppFloodState(false);

						}
					}else if(PlayerPrefs.GetInt ("saf") == 1313){
						if (PlayerPrefs.GetInt ("show_appflood") == 1) {
							AdsMediator.Instance.setAppFloodState(true);

						} else {
							AdsMediator.Instance.setAppFloodState(false);
						}
					}
					if (forceSheduleAppFlood == 1) {
						PlayerPrefs.SetInt ("saf", 2121);
						AdsMediator.Instance.setAppFloodState(true);
					}
				}

				// GetJar follows the same rules with the keys sgr and show_getjar.
				if (Node.Name == "force_s_getjar") {
					if (Node.InnerText == "0") {
						forceSheduleGetJar = 0;
					} else {
						forceSheduleGetJar = 1;
					}
				}
				if (Node.Name == "setting_getjar") {
					if (PlayerPrefs.GetInt ("sgr") != 1313 && forceSheduleGetJar == 0) {
						PlayerPrefs.SetInt ("sgr", 1313);
						if (Node.InnerText == "1") {
							PlayerPrefs.SetInt ("show_getjar", 1);
							AdsMediator.Instance.setGetJarState(true);
						} else {
							PlayerPrefs.SetInt ("show_getjar", 0);
							AdsMediator.Instance.setGetJarState(false);
						}
					}else if(PlayerPrefs.GetInt ("sgr") == 1313){
						if (PlayerPrefs.GetInt ("show_getjar") == 1) {
							AdsMediator.Instance.setGetJarState(true);
						} else {
							AdsMediator.Instance.setGetJarState(false);
						}
					}
					if (forceSheduleGetJar == 1) {
						PlayerPrefs.SetInt ("sgr", 2121);
						AdsMediator.Instance.setGetJarState(true);
					}
				}

				// AppBrain follows the same rules with the keys sab and show_appbrain.
				if (Node.Name == "force_s_appbrain") {
					if (Node.InnerText == "0") {
						forceSheduleAppBrain = 0;
					} else {
						forceSheduleAppBrain = 1;
					}
				}
				if (Node.Name == "setting_appbrain") {
					if (PlayerPrefs.GetInt ("sab") != 1313 && forceSheduleAppBrain == 0) {
						PlayerPrefs.SetInt ("sab", 1313);
						if (Node.InnerText == "1") {
							PlayerPrefs.SetInt ("show_appbrain", 1);
							AdsMediator.Instance.setAppBrainState(true);
						} else {
							PlayerPrefs.SetInt ("show_appbrain", 0);
							AdsMediator.Instance.setAppBrainState(false);
						}
					}else if(PlayerPrefs.GetInt ("sab") == 1313){
						if (PlayerPrefs.GetInt ("show_appbrain") == 1) {
							AdsMediator.Instance.setAppBrainState(true);
						} else {
							AdsMediator.Instance.setAppBrainState(false);
						}
					}
					if (forceSheduleAppBrain == 1) {
						PlayerPrefs.SetInt ("sab", 2121);
						AdsMediator.Instance.setAppBrainState(true);
					}
				}

				// MetAps follows the same rules with the keys sm and show_met; this is the only
				// code shown that sets the MetAps flag.
				if (Node.Name == "force_s_metaps") {
					if (Node.InnerText == "0") {
						forceSheduleMetaps = 0;
					} else {
						forceSheduleMetaps = 1;
					}
				}
				if (Node.Name == "setting_metaps") {
					if (PlayerPrefs.GetInt ("sm") != 1313 && forceSheduleMetaps == 0) {
						PlayerPrefs.SetInt ("sm", 1313);
						if (Node.InnerText == "1") {
							PlayerPrefs.SetInt ("show_met", 1);
							AdsMediator.Instance.setMetApsState(true);
						} else {
							PlayerPrefs.SetInt ("show_met", 0);
							AdsMediator.Instance.setMetApsState(false);
						}
					}else if(PlayerPrefs.GetInt ("sm") == 1313){
						if (PlayerPrefs.GetInt ("show_met") == 1) {
							AdsMediator.Instance.setMetApsState(true);
						} else {
							AdsMediator.Instance.setMetApsState(false);
						}
					}
					if (forceSheduleMetaps == 1) {
						PlayerPrefs.SetInt ("sm", 2121);
						AdsMediator.Instance.setMetApsState(true);
					}
				}
			}
		}
		// The inits run once, after the whole reply is read, so each uses its network's final
		// flag. A network with no setting element keeps whatever flag it had, false by default,
		// and is skipped.
		AdsMediator.Instance.initChartBoost();
		AdsMediator.Instance.initTapJoy();
		AdsMediator.Instance.initSponsorPay();
		AdsMediator.Instance.initNativeX();
		AdsMediator.Instance.initFlurry();
		AdsMediator.Instance.initAppFlood();
		AdsMediator.Instance.initMetAps();
		AdsMediator.Instance.initGetJar();
		AdsMediator.Instance.initAppBrain();
	}
}
