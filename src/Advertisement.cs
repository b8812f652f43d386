/*
 * Shows full-screen interstitial and rewarded video ads, with Heyzap as the main source and
 * StartApp as a server-gated fallback, and logs each outcome as a GameAnalytics design event.
 * Start must run first: it sets INSTANCE, starts Heyzap, installs a listener that refetches after
 * an interstitial hides or fails, sizes the banner heights, and, outside the editor, starts
 * loading a StartApp ad. The static showAd and ShowNoSkipAd then show whatever is ready and
 * request the next ad. The nested StartApp listeners share the startAppIsAvailable flag with
 * showAd.
 */
using UnityEngine;
using GameAnalyticsSDK;
using Heyzap;
using StartApp;

public class Advertisement : MonoBehaviour {
	
	public static float banner1Height = 120;
	public static float banner2Height = 120;
	public static int addType = 2;

	private const int adTargetCount = 3;
	private static StartAppWrapper.AdEventListener adEventListener;
	/// <summary>
	/// Lets showAd skip its first call when the server turns off first-level ads. It is cleared
	/// only on that skip.
	/// </summary>
	public static bool firstShow = true;

	public static float AD_WIDTH;
	public static float AD_HEIGHT;

	public static Advertisement INSTANCE;

	// Use this for initialization
	void Start () {
		INSTANCE = this;
		
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		
		// Only hide, failed and fetch_failed trigger a new fetch, so an interstitial is usually
		// cached again before the next showAd. The other states do nothing beyond the log line.
		HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			Debug.Log("HZ adState: " + adState);
			if( adState.Equals("show") ){
				GameAnalytics.NewDesignEvent ("Ad Status Show");
			}
			if( adState.Equals("hide") ){
				GameAnalytics.NewDesignEvent ("Ad Status Hide");

				HZInterstitialAd.Fetch ();
			}

			if( adState.Equals("failed") ){
				HZInterstitialAd.Fetch ();
			}
			if( adState.Equals("available") ){
			}
			if( adState.Equals("fetch_failed") ){
				HZInterstitialAd.Fetch();
			}
			if( adState.Equals("audio_starting") ){
			}
			if( adState.Equals("audio_finished") ){
			}
		};
		HZInterstitialAd.SetDisplayListener(listener);
		HZInterstitialAd.Fetch();

		HZIncentivizedAd.Fetch();

		// The height scales with screen width, so a 1456 px wide screen gives 240 and a 728 px
		// wide screen gives 120.
		AD_HEIGHT = 240f * Screen.width / (800f*1.82f);//1456

		banner1Height = AD_HEIGHT;
		banner2Height = AD_HEIGHT;
		
		// In the editor StartApp is never set up, so adEventListener stays null there.
		if (Application.isEditor) {
			return;
		}
		
		adEventListener = new AdEventListenerImplementation ();
		StartAppWrapper.init ();
		StartAppWrapper.loadAd (StartAppWrapper.AdMode.FULLPAGE, adEventListener);
		
	}

	/// <summary>
	/// Set only by the StartApp load callbacks and cleared by showAd after each fallback attempt.
	/// </summary>
	private static bool startAppIsAvailable;

	public class AdEventListenerImplementation : StartAppWrapper.AdEventListener {
		public void onReceiveAd() {
			Debug.Log("Ad received");
			startAppIsAvailable = true;
		}
		
		/// <summary>
		/// This function is called when an ad request has failed to load.
		/// </summary>
		public void onFailedToReceiveAd() {
			Debug.Log("Ad failed to receive");
			startAppIsAvailable = false;
			// A failed load is retried at once, reusing the same shared listener.
			StartAppWrapper.loadAd (StartAppWrapper.AdMode.FULLPAGE, adEventListener);
		}
	}
	
	/// <summary>
	/// A simple ad display implementation.
	/// This class is called when an ad have been hidden, displayed or clicked.
	/// </summary>
	public class AdDisplayListenerImplementation : StartAppWrapper.AdDisplayListener {
		/// <summary>
		/// This function is called when an ad is hidden.
		/// </summary>
		public void adHidden() {
			Debug.Log("Ad Hidden");
			GameAnalytics.NewDesignEvent ("StartApp Ad Hidden");
		}
		
		/// <summary>
		/// This function is called when an ad is shown.
		/// </summary>
		public void adDisplayed() {
			Debug.Log("Ad Displayed");
			GameAnalytics.NewDesignEvent ("StartApp Ad Displayed");
		}
		
		/// <summary>
		/// This function is called when an ad is clicked.
		/// </summary>
		public void adClicked() {
			Debug.Log("Ad Clicked");
			GameAnalytics.NewDesignEvent ("StartApp Ad Clicked");
		}
	}

	// Update is called once per frame
	void Update () {

	}
	
	private static int adCount = 0;
	
	/// <summary>
	/// Heyzap is tried first. When it has nothing ready, a fetch is started and, if the server
	/// allows StartApp, its cached ad is shown when available. Does nothing in the editor.
	/// </summary>
	public static void showAd(){
		if (Application.isEditor) {
			return;
		}

		if (!Server.ShowFirstLevelAds () && firstShow) {
			firstShow = false;
			return;
		}
		
		Debug.Log("showAd");
		if (HZInterstitialAd.IsAvailable ()) {
			GameAnalytics.NewDesignEvent ("Show Ad");
			HZInterstitialAd.Show ();
		}else{
			HZInterstitialAd.Fetch ();
			GameAnalytics.NewDesignEvent ("Show Ad Error");
			if ( Server.ShowStartapp() ){
				if (startAppIsAvailable) {
					GameAnalytics.NewDesignEvent ("Show Ad StartApp");
					AdDisplayListenerImplementation adDisplayListener = new AdDisplayListenerImplementation ();
					StartAppWrapper.showAd (adDisplayListener);
				} else {
					GameAnalytics.NewDesignEvent ("Show Ad StartApp Error");
				}
				// The StartApp flag is cleared and a new load requested whether or not an ad was
				// shown. The next fallback then waits for onReceiveAd.
				startAppIsAvailable = false;
				StartAppWrapper.loadAd (StartAppWrapper.AdMode.FULLPAGE, adEventListener);
			}
		}
		
	}

	public static void ShowNoSkipAd(){
		Debug.Log("ShowNoSkipAd");
		if (HZIncentivizedAd.IsAvailable ()) {
			GameAnalytics.NewDesignEvent ("Show No Skip Ad");
			HZIncentivizedAd.Show ();
			// Requesting right after Show prepares the next rewarded ad.
			HZIncentivizedAd.Fetch();
		}else{
			GameAnalytics.NewDesignEvent ("Show No Skip Ad Error");
			HZIncentivizedAd.Fetch();
		}
	}

	/// <summary>
	/// These entry points have empty bodies, so calls to them show or hide nothing.
	/// </summary>
	public static void showAdAfterClick(){
	}

	public static void ShowBanner1(){
	}
	public static void ShowBanner2(){
	}
	
	public static void HideBanner1(){
	}
	public static void HideBanner2(){
	}

}
