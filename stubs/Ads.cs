// Stand-ins for the ad networks (Google Mobile Ads, Chartboost, Unity Ads): no network and no money.
// Each call writes one line naming the network and what it did.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class CustomNativeEventArgs : EventArgs {
	}

	public class BannerView {
		readonly string adUnitId;
		readonly AdPosition position;
		bool loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request) {
			// Marks the banner loaded at once with no request sent; the Google Mobile Ads banner
			// loads over the network and can fail.
			loaded = true;
		}

		public void Show() {
			if (loaded) {
				Console.WriteLine("AdMob banner " + adUnitId + " shown at " + position);
			}
		}

		public void Destroy() {
			loaded = false;
			Console.WriteLine("AdMob banner " + adUnitId + " destroyed");
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			Console.WriteLine("AdMob interstitial " + adUnitId + " loaded");
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			if (loaded) {
				loaded = false;
				Console.WriteLine("AdMob interstitial " + adUnitId + " shown");
			}
		}

		public void Destroy() {
			loaded = false;
			Console.WriteLine("AdMob interstitial " + adUnitId + " destroyed");
		}
	}
}

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;

		CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public class CBMediation {
		public static readonly CBMediation AdMob = new CBMediation("AdMob");
		readonly string name;

		CBMediation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public static class CBExternal {
		public static void init() {
			Console.WriteLine("Chartboost started");
		}
	}

	public static class Chartboost {
		public static void setAutoCacheAds(bool autoCacheAds) {
			Console.WriteLine("Chartboost auto-cache " + autoCacheAds);
		}

		public static void setMediation(CBMediation mediation, string version) {
			Console.WriteLine("Chartboost mediation " + mediation + " " + version);
		}

		public static void showInterstitial(CBLocation location) {
			Console.WriteLine("Chartboost interstitial shown at " + location);
		}
	}
}

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		/// <summary>
		/// Fixed at true in this stub; Unity Ads reports true only on platforms it supports.
		/// </summary>
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; internal set; }

		public static void Initialize(string gameId, bool testMode) {
			isInitialized = true;
			Console.WriteLine("Unity Ads initialised " + gameId);
		}

		/// <summary>Ready once initialised.</summary>
		public static bool IsReady() {
			// Ready as soon as Initialize has run, unlike Unity Ads, where IsReady stays false
			// until an ad has been fetched.
			return isInitialized;
		}

		public static void Show() {
			Console.WriteLine("Unity Ads video shown");
		}
	}
}
