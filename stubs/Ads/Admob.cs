// Stand-in for the AdMob plugin (AdmobVNTIS, an Asset-Store package): no ad service. It keeps and
// prints whether the banner shows, and counts and prints the interstitials shown.
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour
{
	public bool bannerShown;

	public void showBanner()
	{
		if (!bannerShown) Debug.Log("[ad] banner shown");
		bannerShown = true;
	}

	public void hideBanner()
	{
		if (bannerShown) Debug.Log("[ad] banner hidden");
		bannerShown = false;
	}
}

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
	public int shownCount;

	public void showInterstitial()
	{
		shownCount++;
		Debug.Log("[ad] interstitial shown");
	}
}
