using UnityEngine;

public class AdsManager : MonoBehaviour {

	public string AdsType = "";
	// Use this for initialization
	void Start () {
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
			adsChartboost api = GameObject.Find("GoogleAds").transform.Find("adsChartboost").GetComponent<adsChartboost>();
			if(api.showNum == 0)
			{
				api.ShowIn();
				Debug.LogWarning("SHOW FINAL INTERSTETIAL");
			}
		}
		
		if(AdsType == "amazon")
		{
			gbnAmazon api2 = GameObject.Find("AmazonAds").transform.Find("gbnAmazon").GetComponent<gbnAmazon>();
			if(api2.showNum == 0)
			{
				api2.ShowIn();
				Debug.LogWarning("SHOW FINAL INTERSTETIAL");
			}
		}
	}
}
