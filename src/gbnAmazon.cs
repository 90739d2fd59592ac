/*
 * Drives Amazon ads through EasyAmazonAdsManager. Start initialises it with the banner hidden and,
 * if gbnIsInter is set, caches an interstitial that OnGUI shows about 2.5 seconds later. OnGUI
 * also shows one banner when gbnIsBanner is set, and draws a manual test window when gbnTest is
 * set. ShowIn, called by Update on a timer or from outside, counts in showNum and runs a
 * cache-then-show coroutine, while SDK event handlers report status and track interstitial
 * readiness.
 */
using UnityEngine;
using System.Collections;

public class gbnAmazon : MonoBehaviour {

	public bool gbnTest;
	public string gbnAppId;
	public bool gbnBannerTop;
	public bool gbnIsBanner;
	public bool gbnIsInter;
	bool gbnIsCacheInt;
	/// <summary>
	/// Set by DelayInterstetial and cleared by OnGUI after one ShowInterstitial call, so the
	/// startup interstitial is shown once.
	/// </summary>
	bool showInt;
	/// <summary>
	/// Latches on the first OnGUI pass with gbnIsBanner set, so ShowBanner runs once rather than on
	/// every GUI event.
	/// </summary>
	bool showBanner;

	/// <summary>
	/// Window rectangle kept between OnGUI calls; GUILayout.Window sizes it and CenterRect
	/// re-centres it each call.
	/// </summary>
	Rect centered;
	/// <summary>
	/// Set by OnInterstitialLoaded and cleared on failure or dismissal; it decides which of
	/// DoWindow's two interstitial buttons is enabled.
	/// </summary>
	bool isInterstitialReady = false;
	
	public int showNum;
	float btimer;
	public bool showInGame;
	public int ShowDelay;

	
	string message = "Ready...";
	
	void Start () {
		showNum = 0;
		// The banner starts hidden so OnGUI can set its size and placement before showing it.
		EasyAmazonAdsManager.Init( gbnAppId, 
                                   AmazonBannerSize.Auto, 
                                   AmazonBannerPlacement.Top, 
                                   isTestRequest: gbnTest, 
                                   startWithBannerHidden: true);
		
		if(gbnIsInter)
		{
			StartCoroutine("DelayInterstetial");		
		}
		
	}
	
	IEnumerator DelayInterstetial()
	{
		// The total wait is 0.5 s + 2.0 s = 2.5 s; showInt is set on the timer alone, not by
		// OnInterstitialLoaded.
		yield return new WaitForSeconds(0.5f);
		EasyAmazonAdsManager.CacheInterstitial(false);
		yield return new WaitForSeconds(2.0f);
		showInt = true;
	}
	
	/// <summary>
	/// Keeps the rect's size and moves it to the screen centre; for example, a 400x300 window on
	/// 1920x1080 gets x 760 and y 390.
	/// </summary>
	Rect CenterRect(Rect rect)
	{
		rect.x = (Screen.width - rect.width) / 2;
		rect.y = (Screen.height - rect.height) / 2;
		return rect;
	}
	
	
	
	void SetMessage(string msg)
	{
		Debug.LogWarning(msg);
		message = msg;
	}

	/// <summary>
	/// Follows the same cache-then-show sequence as startup, but with a 1.25 s gap, and calls
	/// ShowInterstitial directly instead of going through showInt.
	/// </summary>
	IEnumerator ShowInterstetial()
	{
		yield return new WaitForSeconds(0.5f);
		EasyAmazonAdsManager.CacheInterstitial(false);
		yield return new WaitForSeconds(1.25f);
		EasyAmazonAdsManager.ShowInterstitial(false);
	}
	
	public void ShowIn()
	{
		// showNum is raised now, though the ad appears about 1.75 s later; AdsManager skips its
		// own ad once this is above zero.
		showNum++;
		StartCoroutine("ShowInterstetial");
	}

	
	void Update () {
		// With ShowDelay 0 the repeat is off; with ShowDelay 30 and showInGame on, ShowIn runs on
		// the first frame past 30 s and the timer resets.
		btimer += Time.deltaTime;
		if(btimer > ShowDelay && ShowDelay != 0)
		{
			// While showInGame is off the timer keeps growing, so switching it on later fires
			// ShowIn on the next frame.
			if(showInGame)
			{
				ShowIn();
				btimer = 0;
			}
		}
	}
	
	void OnGUI () {
	
		if(gbnTest)
		{
			centered = GUILayout.Window(0, CenterRect(centered), DoWindow, "Amazon Ads test");
		}
		
		if(gbnIsBanner)
		{
			if(!showBanner)
			{
				showBanner = true;
				if(gbnBannerTop)
				{
					EasyAmazonAdsManager.bannerSize = AmazonBannerSize.Standard; // 320x50
					EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.Top;
					EasyAmazonAdsManager.ShowBanner();
				}
				else
				{
					EasyAmazonAdsManager.bannerSize = AmazonBannerSize.Standard; // 320x50
                	EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.Bottom;
					EasyAmazonAdsManager.ShowBanner();
				}
			}
			
		}
		
		if(gbnIsInter)
		{
			if(showInt)
			{
				showInt = false;
				EasyAmazonAdsManager.ShowInterstitial(false);
				Debug.Log("Show interstetial");
			}
		}
	}
	
	void DoWindow( int windowID )
	{
		// Splits 80% of screen height into 16 rows; on a 1080-pixel screen each button is 54
		// pixels tall.
		float buttonHeight = Screen.height * 0.8f/16; // min 16 buttons per screen!
		
		// These change the current GUI skin's styles, so the larger font also applies to other
		// IMGUI drawn with that skin.
		GUI.skin.button.fontSize = 24;
		GUI.skin.label.fontSize = 24;
		GUI.skin.toggle.fontSize = 24;
		
		if( GUILayout.Button( "Init", GUILayout.Height( buttonHeight ) ) )
		{

            EasyAmazonAdsManager.Init(gbnAppId, AmazonBannerSize.Auto, AmazonBannerPlacement.Top, isTestRequest: gbnTest, startWithBannerHidden: true);
		}
		
		if(GUILayout.Button("Create Auto Banner, top-center", GUILayout.Height(buttonHeight)))
		{
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.Auto;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.Top;
			EasyAmazonAdsManager.ShowBanner();
		}
		
		if(GUILayout.Button("Create 1024x50 banner, top-center", GUILayout.Height(buttonHeight)))
		{
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.Wide;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.Top;
			EasyAmazonAdsManager.ShowBanner();
		}

		if(GUILayout.Button("Create 300x250 banner, top-center", GUILayout.Height(buttonHeight)))
		{
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.MPU; // 300x250
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.Top;
			EasyAmazonAdsManager.ShowBanner();
		}
		
		if(GUILayout.Button("Create 728x90 banner, bottom-center", GUILayout.Height(buttonHeight)))
		{
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.Leaderboard; // 728x90
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.Bottom;
			EasyAmazonAdsManager.ShowBanner();
		}
				
		if( GUILayout.Button("Refresh banner", GUILayout.Height(buttonHeight)))
		{
			EasyAmazonAdsManager.RefreshBanner();
		}

		if( GUILayout.Button("Test Geolocation, Age", GUILayout.Height(buttonHeight)))
		{
			EasyAmazonAdsManager.targetAge = 1;
			EasyAmazonAdsManager.isGeolocationEnabled = true;
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.Auto;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.Top;
			EasyAmazonAdsManager.ShowBanner();
		}

		
		// The label shows the current mode; pressing it flips isFixedSize and calls ShowBanner
		// again.
		if( EasyAmazonAdsManager.isFixedSize )
		{
			if( GUILayout.Button("Ads use fixed pixel size", GUILayout.Height(buttonHeight) ) )
			{
				EasyAmazonAdsManager.isFixedSize = !EasyAmazonAdsManager.isFixedSize;
				EasyAmazonAdsManager.ShowBanner();
			}
		}
		else
		{
			if( GUILayout.Button("Scale ads to fill screen width", GUILayout.Height(buttonHeight)))
			{
				EasyAmazonAdsManager.isFixedSize = !EasyAmazonAdsManager.isFixedSize;
				EasyAmazonAdsManager.ShowBanner();
			}
		}
		
		if( GUILayout.Button("Hide banner", GUILayout.Height(buttonHeight)))
		{
			EasyAmazonAdsManager.HideBanner();
		}
		
		GUILayout.Label("");
		
		// Caching is enabled only while no interstitial is ready, and showing only while one is,
		// as tracked by the load, fail and dismiss handlers.
		GUI.enabled = !isInterstitialReady;
		
		if(GUILayout.Button("Cache an interstitial", GUILayout.Height(buttonHeight)))
		{
			EasyAmazonAdsManager.CacheInterstitial( false );
		}
		
		GUI.enabled = isInterstitialReady;
		
		if(GUILayout.Button("Show cached interstitial", GUILayout.Height(buttonHeight)))
		{
			EasyAmazonAdsManager.ShowInterstitial( false );
		}
		
		GUILayout.Label(message);
	}
	
	
	#region Ad notification handlers
	
	/// <summary>
	/// The same handlers are removed in OnDisable, so a disabled or destroyed object stops
	/// receiving these static SDK events.
	/// </summary>
	void OnEnable()
	{
		EasyAmazonAdsManager.onInit += OnInit;
		EasyAmazonAdsManager.onFailedToInit += OnFailedToInit;
		
		EasyAmazonAdsManager.onBannerLoaded += OnBannerLoaded;
		EasyAmazonAdsManager.onBannerFailedToLoad += OnBannerFailedToLoad;
		EasyAmazonAdsManager.onBannerExpanded += OnBannerExpanded;
		EasyAmazonAdsManager.onBannerCollapsed += OnBannerCollapsed;
		
		EasyAmazonAdsManager.onInterstitialLoaded += OnInterstitialLoaded;
		EasyAmazonAdsManager.onInterstitialFailedToLoad += OnInterstitialFailedToLoad;
		EasyAmazonAdsManager.onInterstitialDismissed += OnInterstitialDismissed;
	}
	
	void OnDisable()
	{
		EasyAmazonAdsManager.onInit -= OnInit;
		EasyAmazonAdsManager.onFailedToInit -= OnFailedToInit;
		
		EasyAmazonAdsManager.onBannerLoaded -= OnBannerLoaded;
		EasyAmazonAdsManager.onBannerFailedToLoad -= OnBannerFailedToLoad;
		EasyAmazonAdsManager.onBannerExpanded -= OnBannerExpanded;
		EasyAmazonAdsManager.onBannerCollapsed -= OnBannerCollapsed;
		
		EasyAmazonAdsManager.onInterstitialLoaded -= OnInterstitialLoaded;
		EasyAmazonAdsManager.onInterstitialFailedToLoad -= OnInterstitialFailedToLoad;
		EasyAmazonAdsManager.onInterstitialDismissed -= OnInterstitialDismissed;
	}
	
	void OnInit( string version )
	{
		SetMessage("Amazon Ads API ready: "+version);
	}
	
	void OnFailedToInit( string error )
	{
		SetMessage("Amazon Ads API failed to initialise: " + error);
	}
	
	/// <summary>
	/// Banner properties are only reported here; whether a banner was shown is tracked by
	/// showBanner alone.
	/// </summary>
	void OnBannerLoaded( AmazonAdProperties props )
	{
		SetMessage("Banner successfully loaded" +
		           "\n  adType: "+props.adType.ToString() +
		           "\n  canExpand: "+props.canExpand.ToString() +
		           "\n  canPlayAudio: "+props.canPlayAudio.ToString() +
		           "\n  canPlayVideo: "+props.canPlayVideo.ToString() +
		           "\n"
		);
	}
	
	void OnBannerFailedToLoad( string error )
	{
		SetMessage("Banner failed to load: " + error);
	}
	
	void OnBannerExpanded()
	{
		SetMessage("Banner expanded");
	}
	
	void OnBannerCollapsed()
	{
		SetMessage("Banner collapsed");
	}
	
	void OnInterstitialFailedToLoad( string error )
	{
		isInterstitialReady = false;
		SetMessage("Interstitial failed to load: " + error);
	}
	
	void OnInterstitialLoaded( AmazonAdProperties props )
	{
		isInterstitialReady = true;
		SetMessage("Interstitial successfully loaded" +
		           "\n  adType: "+props.adType.ToString() +
		           "\n  canExpand: "+props.canExpand.ToString() +
		           "\n  canPlayAudio: "+props.canPlayAudio.ToString() +
		           "\n  canPlayVideo: "+props.canPlayVideo.ToString() +
		           "\n"
		);
	}
	
	void OnInterstitialDismissed()
	{
		// Clearing readiness re-enables the Cache button in DoWindow.
		isInterstitialReady = false;
		SetMessage("Interstitial dismissed");
	}
	
	#endregion
}
