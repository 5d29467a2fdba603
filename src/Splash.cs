using UnityEngine; 

public class Splash : MonoBehaviour { 

	void Start () { 

		HeyzapAds.start(HeyzapAds.FLAG_NO_OPTIONS);

		// The zone id here must match the one Ads checks and plays.
		AdColony.Configure("version:1.0.0,store:google", "YOUR_ADCOLONY_APP_ID", new string[]{"YOUR_ADCOLONY_ZONE_ID"}); 


	}
	
	// Update is called once per frame
	void Update () { 

	}
}
