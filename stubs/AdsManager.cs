// Stand-in for AdsManager, the ad service: logs the ad it would show. The names are kept as the
// scripts spell them.
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	public void ShowInterstitial()
	{
		Debug.Log("Ad: interstitial");
	}

	public void ShowBannnerAtBottom()
	{
		Debug.Log("Ad: banner at bottom");
	}
}
