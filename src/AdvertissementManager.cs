using UnityEngine;

public class AdvertissementManager : MonoBehaviour {
	public AdmobVNTIS admobBanner;
	public AdmobVNTIS_Interstitial admobInterstitial;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Passing true shows the banner and false hides it, so one call serves both cases.
	/// </summary>
	public void ShowBanner(bool show){
		if (show) 
			admobBanner.showBanner ();
		else
			admobBanner.hideBanner();
	}

	public void ShowInterstitial(){
		admobInterstitial.showInterstitial ();
	}

}
