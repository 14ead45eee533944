// Ads job: a rewarded ad refills the time coins and opens the reloaded popup; without an ad the reload-undo popup opens; a failed load alerts; interstitials skip infinite time coins.
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

public class AdsTests : Fresh
{
	public AdsTests() { Appodeal.Reset(); }

	static _SavedSharedData Save => SharedData.savedSharedData;

	[Fact]
	public void AWatchedRewardedAdRefillsTheTimeCoinsAndWithoutAReadyAdTheReloadUndoPopupOpens()
	{
		Commands.Start();
		Save.undoMax = 3;
		Save.undoCount = 0;
		SharedData.tabMenu.WatchAdForUndos();
		Engine.Run(2f);
		Assert.Equal(new[] { "rewarded_video" }, Appodeal.Shown);
		Assert.Equal(3, Save.undoCount);
		Assert.True(SharedData.tabMenu.IsPopupOpen(PopupName.ReloadedUndos));
		Assert.True(SharedData.isEnabled);
		// The ad is used up: without a ready ad the reload-undo popup opens.
		SharedData.tabMenu.RemoveAllPages();
		Save.undoCount = 0;
		SharedData.tabMenu.WatchAdForUndos();
		Engine.Run(1f);
		Assert.True(SharedData.tabMenu.IsPopupOpen(PopupName.ReloadUndos));
		SharedData.tabMenu.RemoveAllPages();
		SharedData.AdsActivated = false;
		Appodeal.cache(Appodeal.REWARDED_VIDEO);
		SharedData.tabMenu.WatchAdForUndos();
		Engine.Run(1f);
		Assert.True(SharedData.tabMenu.IsPopupOpen(PopupName.ReloadUndos));
		Assert.Single(Appodeal.Shown);
		Assert.Equal(0, Save.undoCount);
	}

	[Fact]
	public void AFailedLoadShowsTheAlert()
	{
		Commands.Start();
		SharedData.isAdRequested = true;
		new RewardedAdsHandler().onRewardedVideoFailedToLoad();
		Engine.Run(0.5f);
		Assert.Equal("Watch the whole video to get your time coins.", SharedData.tabMenu.alertBox.message);
		Assert.False(SharedData.isAdRequested);
	}

	[Fact]
	public void InterstitialsShowUnlessTimeCoinsAreInfinite()
	{
		Commands.Start();
		SharedData.adsHandler.ShowInterstitial();
		Assert.Equal(new[] { "interstitial" }, Appodeal.Shown);
		Save.timeCoinsInfinite = 1;
		SharedData.adsHandler.MakeSureAdIsThere();
		SharedData.adsHandler.ShowInterstitial();
		Assert.Single(Appodeal.Shown);
	}
}
