// Stand-ins for the ad SDK, the store plug-in and the camera image effects.
// An interstitial is always at hand, and the manager reports to the scripts on its own GameObject;
// the store's one product, "noads", is unpaid; the image effects are only switched on or off.
using UnityEngine;
using UnityEngine.Purchasing;

public class AdmobManager : MonoBehaviour
{
    public static AdmobManager Instance;

    void Awake() => Instance = this;

    public void RequestInterstitial() => gameObject.SendMessage("OnInterstitialLoaded");

    public void ShowInterstitial()
    {
        gameObject.SendMessage("OnInterstitialOpened");
        gameObject.SendMessage("OnInterstitialClosed");
    }
}

namespace GoogleMobileAds.Api
{
    public class BannerView { }
}

namespace Digicrafts.IAP
{
    public class IAPManager
    {
        public static StoreController _StoreController = new StoreController
        {
            products = new ProductCollection(new Product { id = "noads" })
        };
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class FxPro : Behaviour { }
    public class AmplifyColorEffect : Behaviour { }
}
