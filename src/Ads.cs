/*
 * On start, a roll of 6 to 10 from Random.Range(1, 11) plays an AdColony video if one is ready;
 * otherwise a Heyzap interstitial shows.
 */
using UnityEngine;
using System;

public class Ads : MonoBehaviour {
	void Start () {
		if (UnityEngine.Random.Range (1, 11) > 5) {

			if(AdColony.IsVideoAvailable("YOUR_ADCOLONY_ZONE_ID")){
				Debug.Log ("Play AdColony Video");
				AdColony.ShowVideoAd("YOUR_ADCOLONY_ZONE_ID");

			} else {
				HZInterstitialAd.show ("default");
			}
			
		}else{
			HZInterstitialAd.show("default");
		}
	}
	
	// Update is called once per frame
	void Update (){
	}
}
