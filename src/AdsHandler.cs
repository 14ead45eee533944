/*
 * Connects the undo-reload flow to the Appodeal ad SDK. ShowRewardedAd plays a loaded rewarded
 * video or falls back to the reload-undo menu, and VideoAdResult or VideoAdError record the
 * outcome in SharedData.analytics counters and swap popups. RewardedAdsHandler is a separate SDK
 * listener that reports only through SharedData.AdShownFinished. MakeSureAdIsThere asks the SDK to
 * cache interstitials and rewarded videos, which the isLoaded checks then look for.
 */
using System;
using Ixmefen.Utils;
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using I2.Loc;

public class AdsHandler : MonoBehaviour
{
    private bool isAdReady = false;
    public string ColorTVAndroidAppId = "androidAppId";
    public string ColorTVAppleTVAppId = "tvOSAppId";

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Popups are removed before the reload-undo menu is shown, so the fallback replaces whatever
    /// popup offered the ad.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (IsAdReady())
        {
            SharedData.isAdRequested = true;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        else
        {
            SharedData.tabMenu.RemovePagesType(MenuType.Popup);
            SharedData.tabMenu.ShowReloadUndo();
        }
    }

    private static Action ada;

    /// <summary>
    /// Both branches clear popups first, so the result popup or the error alert is the only one
    /// left.
    /// </summary>
    public void VideoAdResult(bool success)
    {
        if (success)
        {
            SharedData.analytics.LogEvent("Undo", "Ad.Watched");
            SharedData.analytics[AnalyticsData.UndoReloadByAds] += 1;
            SharedData.analytics[AnalyticsData.AdsViewed] += 1;
            SharedData.tabMenu.RemovePagesType(MenuType.Popup);
            Tools.Delay(1f, () => { SharedData.tabMenu.ShowPopup(PopupName.ReloadedUndos); });
        }
        else
        {
            SharedData.analytics.LogEvent("Undo", "Ad.Skip");
            SharedData.analytics[AnalyticsData.AdsSkiped] += 1;
            SharedData.analytics[AnalyticsData.UndoReloadDismissed] += 1;
            SharedData.tabMenu.RemovePagesType(MenuType.Popup);
            SharedData.tabMenu.ShowAlert(AlertType.Error, LocalizationManager.GetTermTranslation("dynamic/Full Ad for TimeCoins"));
        }
    }

    /// <summary>
    /// Counts an error as both a skip and a dismissal, but logs no event and leaves the menus as
    /// they are.
    /// </summary>
    public void VideoAdError()
    {
        SharedData.analytics[AnalyticsData.AdsSkiped] += 1;
        SharedData.analytics[AnalyticsData.UndoReloadDismissed] += 1;
    }

    public bool CanShowAds(AdsType adsType = AdsType.Rewarded)
    {
        if (!SharedData.AdsActivated)
        {
            return false;
        }

        // Ads are offered only on non-TV devices with a local-area connection (Wi-Fi or cable), so
        // mobile data gives false.
        if (!Tools.IsTVDevice && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork &&
            SharedData.AdsActivated)
        {
            return true;
        }
        return false;
    }

    public bool IsAdReady(AdsType adsType = AdsType.Rewarded)
    {
        if (!SharedData.AdsActivated)
        {
            return false;
        }
        isAdReady = Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
        return isAdReady;
    }

    public void ShowInterstitial()
    {
        // Premium players and players with infinite time coins never see interstitials, and an
        // interstitial that is not loaded is skipped without a message.
        if (SharedData.gameplay.isPremium() || SharedData.gameplay.isTimeCoinsInfinit())
        {
            return;
        }
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
    }

    public void ToggleBanner(bool enabled)
    {
    }

    public void MakeSureAdIsThere()
    {
        Appodeal.cache(Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
    }
}
/// <summary>
/// Appodeal rewarded-video listener whose only effect is the AdShownFinished flag: -1 after a
/// failed load and 1 after a finished video; the reward amount and name are ignored.
/// </summary>
public class RewardedAdsHandler : IRewardedVideoAdListener
{

    public void onRewardedVideoLoaded()
    {

    }

    public void onRewardedVideoFailedToLoad()
    {
        SharedData.AdShownFinished = -1;
    }

    public void onRewardedVideoShown()
    {
    }

    public void onRewardedVideoClosed()
    {
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        SharedData.AdShownFinished = 1;
    }


}
