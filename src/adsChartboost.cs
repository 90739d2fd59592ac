/*
 * Shows Chartboost interstitials at the default location: one from OnGUI about a second after
 * Start, then another every ShowDelay seconds from Update when showInGame is set and ShowDelay is
 * nonzero.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;

public class adsChartboost : MonoBehaviour {

	bool show;
	public bool showInGame;
	public int ShowDelay;
	float btimer;
	public int showNum;

	// Use this for initialization
	void Start () {
		show = false;
	
		StartCoroutine("Delay");
		btimer = 0;
	}
	
	IEnumerator Delay()
	{
		yield return new WaitForSeconds(1f);
		show = true;

	}

	public void ShowIn()
	{
		// AdsManager shows its ad only while this count is zero; the OnGUI startup ad does not
		// raise it.
		showNum++;
		Chartboost.showInterstitial(CBLocation.Default);
	}
	
	// Update is called once per frame
	void Update () {
		btimer += Time.deltaTime;
		if(btimer > ShowDelay && ShowDelay != 0)
		{
			if(showInGame)
			{
				ShowIn();
				btimer = 0;
			}
		}
	}
	
	void OnGUI()
	{
		if(show)
		{
			show = false;
			Chartboost.showInterstitial(CBLocation.Default);
			Debug.Log("ads");
			
		}
	}
}
