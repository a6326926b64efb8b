// Stand-in for the ad network's interstitials: it prints what was asked and shows no ad.
using UnityEngine;

public class AD : MonoBehaviour
{
	public void RequestInterstitial ()
	{
		Debug.Log ("AD: interstitial requested (stand-in, no ad)");
	}

	public void ShowInterstitial ()
	{
		Debug.Log ("AD: interstitial shown (stand-in, no ad)");
	}
}
