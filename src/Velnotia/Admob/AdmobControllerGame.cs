/*
 * Keeps this object alive across scene loads and, on start, shows an interstitial ad unless the
 * "noads" purchase has a receipt. The ad is requested in Start and displayed as soon as
 * OnInterstitialLoaded runs; the other public handlers only log interstitial and rewarded-video
 * events.
 */
using UnityEngine;
using Digicrafts.IAP;

namespace Velnotia.Admob
{
	public class AdmobControllerGame : MonoBehaviour {
		void Awake() {
			DontDestroyOnLoad(gameObject);
		}
		// Use this for initialization
		void Start () {
			// Dereferences the store controller directly, so it must be set up before Start runs
			// or this throws.
			UnityEngine.Purchasing.Product tmpIAPProduct = IAPManager._StoreController.products.WithID ("noads");
			// An unknown "noads" product returns null here, so ads are still requested.
			if (tmpIAPProduct != null && tmpIAPProduct.hasReceipt) {
				print ("Ads has been removed!");
			} else {
				AdmobManager.Instance.RequestInterstitial();
			}
		}
		
		public void OnInterstitialLoaded()
		{
			Debug.Log("Interstitial loaded");
			// Shows immediately on load, so each request in Start yields at most one display.
			AdmobManager.Instance.ShowInterstitial();
		}
		
		public void OnInterstitialFailedToLoad()
		{
			Debug.Log("Interstitial failed to load");
		}
		
		public void OnInterstitialOpened()
		{
			Debug.Log("Interstitial opened");
		}
		
		public void OnInterstitialClosed()
		{
			Debug.Log("Interstitial closed");
		}
		
		public void OnInterstitialLeavingApp()
		{
			Debug.Log("Interstitial clicked. Leaving app...");
		}

		/// <summary>
		/// These rewarded-video handlers only log, and this class never requests a rewarded video.
		/// </summary>
		public void OnRewardedVideolLoaded()
		{
			Debug.Log("Rewarded Video loaded");
		}
		
		public void OnRewardedVideoFailedToLoad()
		{
			Debug.Log("Rewarded Video failed to load");
		}
		
		public void OnRewardedVideoOpened()
		{
			Debug.Log("Rewarded Video opened");
		}
		
		public void OnRewardedVideoClosed()
		{
			Debug.Log("RewardedV ideo closed");
		}
		
		public void OnRewardedVideoLeavingApp()
		{
			Debug.Log("Rewarded Video clicked. Leaving app...");
		}

		public void OnRewardedVideoStarted()
		{
			Debug.Log("Rewarded  Video started");
		}

		public void OnRewardedVideoEnded()
		{
			Debug.Log("Rewarded  Video ended. Get your reward!");
		}
	}
}
