/*
 * Checks from the console output that the built scene loads, opens and closes an interstitial and
 * answers a rewarded-video end, and that a receipt for noads makes a rebuild report ads removed
 * with no interstitial at all.
 */
using Digicrafts.IAP;
using UnityEngine;
using Xunit;

public class AdsTests : SceneTest
{
    [Fact]
    public void InterstitialIsLoadedAndShownAtStart()
    {
        Assert.Contains("Interstitial loaded\nInterstitial opened\nInterstitial closed\n", output.ToString());
        GameObject.Find("Ads").SendMessage("OnRewardedVideoEnded");
        Assert.Contains("Rewarded  Video ended. Get your reward!", output.ToString());
    }

    [Fact]
    public void NoAdsReceiptRemovesTheInterstitial()
    {
        IAPManager._StoreController.products.WithID("noads").hasReceipt = true;
        output.GetStringBuilder().Clear();
        Scene.Build();
        Assert.Contains("Ads has been removed!", output.ToString());
        Assert.DoesNotContain("Interstitial", output.ToString());
    }
}
