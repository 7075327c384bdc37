// Stand-in for Prime31's AdMob plugin for Android (an ad service, not rebuilt): no ads are shown,
// the banner calls the game makes are printed.
using UnityEngine;

public static class AdMobAndroid
{
	public static void createBanner(string adUnitId)
	{
		Debug.Log("AdMobAndroid: createBanner " + adUnitId);
	}

	public static void destroyBanner()
	{
		Debug.Log("AdMobAndroid: destroyBanner");
	}
}
