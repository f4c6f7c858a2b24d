// Stand-ins for two outside SDKs that no registry serves here.
// ConsoliAds (ads): an interstitial or rewarded video only prints the placement shown; a rewarded
// video then raises onRewardedVideoAdCompletedEvent, as when the player watches it to the end.
// BravaVoGSS.Analytics (in-app purchases): the store answers unpaid, so the listener gets
// PurchaseFailed. Only a test's own call to ApproveNextPurchase makes it approve one; the host never does.
using System;
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;

    public void ShowInterstitial(int placement) => Debug.Log("ConsoliAds: interstitial shown, placement " + placement);

    public void ShowRewardedVideo(int placement)
    {
        Debug.Log("ConsoliAds: rewarded video shown, placement " + placement);
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}

namespace BravaVoGSS.Analytics
{
    public interface IGSSInAppPurchases
    {
        void PurchaseSuccessful(string sku);
        void PurchaseFailed(string sku);
    }

    public static class GSSInAppPurchases
    {
        static int approvals;

        /// <summary>For a test alone: the store approves the next purchase.</summary>
        public static void ApproveNextPurchase() => approvals++;

        public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
        {
            Debug.Log("Store: purchase of " + sku + " asked");
            if (approvals > 0) { approvals--; listener.PurchaseSuccessful(sku); }
            else listener.PurchaseFailed(sku);
        }
    }
}
