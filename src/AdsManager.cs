/*
 * Picks an ad provider at startup by finding a scene object named GoogleAds or AmazonAds. ShowAds
 * then shows one interstitial through that provider's child component, but only while that
 * component's showNum is still zero.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour {

	public string AdsType = "";
	// Use this for initialization
	void Start () {
		// GoogleAds is checked first, so if both objects exist the Google path wins.
		if(GameObject.Find("GoogleAds") != null)
		{
			AdsType = "google";
		}
		else if(GameObject.Find("AmazonAds") != null)
		{
			AdsType = "amazon";
		}
	}
	
	public void ShowAds()
	{
		if(AdsType == "google")
		{
			adsChartboost chartboost = GameObject.Find("GoogleAds").transform.Find("adsChartboost").GetComponent<adsChartboost>();
			if(chartboost.showNum == 0)
			{
				chartboost.ShowIn();
				Debug.LogWarning("SHOW FINAL INTERSTETIAL");
			}
		}
		
		if(AdsType == "amazon")
		{
			gbnAmazon amazon = GameObject.Find("AmazonAds").transform.Find("gbnAmazon").GetComponent<gbnAmazon>();
			if(amazon.showNum == 0)
			{
				amazon.ShowIn();
				Debug.LogWarning("SHOW FINAL INTERSTETIAL");
			}
		}
	}
}
