using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine.Advertisements;


/// <summary>
/// Sets up all three ad networks in Start. The static show methods depend on the static banner and
/// interstitial that Start creates.
/// </summary>
public class AdsInitializerMainScript : MonoBehaviour
{
	static string adUnitIdInterstitial = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";


	private bool unityTestMode = false; // if true, Unity Ads are initialized in test mode
	public static BannerView bannerView;//admob banner view

	public static InterstitialAd interstitial;//admob interstitial


	private AdsInitializerMainScript adsClassInstance;

	private string unityId = "YOUR_UNITY_ADS_GAME_ID";



	//Main Ads Ids
	string adUnitIdBanner = "YOUR_ADMOB_BANNER_UNIT_ID";


	void Start ()
	{

		adsClassInstance = this;
		RequestBanner ();

		CBExternal.init ();
		// Cache interstitial/rewarded ads for a particular location.
		Chartboost.setAutoCacheAds (true);
		Chartboost.setMediation (CBMediation.AdMob, "1.0");


		if (Advertisement.isSupported) {  
			// This guard keeps Initialize to a single call when this script starts again in a
			// later scene.
			if (!Advertisement.isInitialized) {  
				Advertisement.Initialize (unityId, unityTestMode);
			} 
		}


	}

	void Update ()
	{
	}

	private void RequestBanner ()
	{

		// A later scene's Start replaces the banner, so the previous one is destroyed first.
		if (bannerView != null) {
			bannerView.Destroy ();
		}
		bannerView = new BannerView (adUnitIdBanner, AdSize.SmartBanner, AdPosition.Top);//make admob banner object
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);

		showAdmobBannerView ();//show ads
		// Loading starts with the banner so that showAdmobInter has an interstitial to check.
		requestAdmobInterstitial (); // request admob interstitial when banner view call


	}

	static void requestAdmobInterstitial ()
	{

		// Create an interstitial, destroying the one it replaces.
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		interstitial = new InterstitialAd (adUnitIdInterstitial);
		// Load the interstitial with the request.
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}


	//method to show admob inter
	public static void showAdmobInter ()
	{
		
		// The interstitial is only assigned by requestAdmobInterstitial, which first runs from
		// Start.
		if (interstitial.IsLoaded ()) { //if interstitial is load to be shown
			interstitial.Show (); //show the interstitial
		}
			
		// Runs whether or not an ad was shown, so a fresh load replaces the static interstitial
		// every call.
		requestAdmobInterstitial (); //request new interstitial to load next time
	}


	public static void showAdmobBannerView ()
	{

		bannerView.Show ();
	}

	public static void showChartBoostInterstitial ()
	{
		// Try to show an interstitial ad from the default location.
		Debug.Log ("Chartboost intersitial from adsinitializerMainScript");
		Chartboost.showInterstitial (CBLocation.Default);

	}

	public static void showUnityAds ()
	{
		
		// Check if UnityAds ready before calling Show method:
		if (Advertisement.IsReady ()) {  
			// When the ad is not ready nothing is shown and nothing is queued.
			Advertisement.Show ();
		}

	}


}
