using System;
using Ads;
using Analytics;
using Billing;

/// <summary>
/// The game's side of its outside services: the store, the ad network and analytics.
/// </summary>
public class IntegrationManager : Singleton<IntegrationManager>
{
    /// <summary>
    /// onPurchased runs only when the store says the product is paid.
    /// </summary>
    public void PurchaseProduct(string sku, Action onPurchased)
    {
        if (Store.Purchase(sku))
        {
            onPurchased();
        }
    }

    /// <summary>
    /// When paid, stores 1 under the key that the unlock-all callback in UIMain also writes.
    /// </summary>
    public void RemoveAds()
    {
        PurchaseProduct("remove_ads", () =>
        {
            GameConfiguration.SetIntegerGameKeyValue("remove_ads", 1);
        });
    }

    public void GameEvent(EventName eventName)
    {
        Tracker.Send(eventName.ToString());
    }

    public bool HasRewardedVideo()
    {
        return AdNetwork.RewardedVideoReady;
    }

    public void ShowRewardedVideo(Action onRewarded)
    {
        AdNetwork.ShowRewardedVideo(onRewarded);
    }
}
