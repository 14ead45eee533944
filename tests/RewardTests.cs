// Rewards the game hands out: the free undo ladder, a free skin with its popup that opens the shop on it, and the
// GET_GIFT, GET_UNDOS and GET_HELPCALLBACK timers firing.
using System;
using System.IO;
using Ixmefen.Utils;
using UnityEngine;
using Xunit;

public class RewardTests : Fresh
{
	static TabUIController Tab => SharedData.tabMenu;

	/// <summary>
	/// The timer is set to end now, and 6 s of engine time are run so the TimerManager fires it
	/// before the asserts.
	/// </summary>
	static void EndsNow(TimerManager.TimerActions action, string value)
	{
		Singleton<TimerManager>.Instance.Set(action, value, DateTime.Now);
		Engine.Run(6f);
	}

	[Fact]
	public void TheFreeUndoLimitClimbsThreeFiveTenAndStops()
	{
		Commands.Start();
		// A new game starts with no free undos.
		Assert.Equal(0, SharedData.savedSharedData.undoMax);
		// The first call sets undoMax to 3, fills undoCount to 3 and opens the UpgradedUndo popup.
		Run("click TabUIController.FreeUndoLimit true");
		Assert.Equal(3, SharedData.savedSharedData.undoMax);
		Assert.Equal(3, SharedData.savedSharedData.undoCount);
		Assert.True(Tab.IsPopupOpen(PopupName.UpgradedUndo));
		Tab.FreeUndoLimit(false);
		Tab.FreeUndoLimit(false);
		Tab.FreeUndoLimit(false);
		// The three further calls climb 3 → 5 → 10, and the last one leaves the limit at 10.
		Assert.Equal(10, SharedData.savedSharedData.undoMax);
	}

	// LID10 and LID20 (one push, then up and on to the exit) played through: the first raises the free undo limit, the second gives a free skin.
	[Fact]
	public void FinishingLID10RaisesTheUndoLimitThenFinishingLID20GivesASkin()
	{
		// The same inputs solve both levels. The 6-second wait covers the exit and the reward that
		// follows.
		string[] solve = { "right", "right", "up", "right", "right", "wait 6" };
		Boot("LID10");
		Run(solve);
		Assert.True(Tab.IsPopupOpen(PopupName.UpgradedUndo));
		// Finishing LID10 raises undoMax from 0 to 3.
		Assert.Equal(3, SharedData.savedSharedData.undoMax);
		// The reward popup is cleared first, then LID20's page is shown and played.
		Run("click TabUIController.RemoveAllPages", "click TabUIController.ShowLevel LID20", "click TabUIController.PlayLevel 0", "wait 3");
		Assert.Equal("LID20", SharedData.worldManager.level.uid);
		Run(solve);
		Assert.True(Tab.IsPopupOpen(PopupName.NewSkin));
		// The skin named by the NewSkin popup is the one added to unlocked_skins.
		Assert.Contains(Tab.newSkinPopup.skinName, SharedData.savedSharedData.unlocked_skins);
	}

	[Fact]
	public void AFreeSkinIsUnlockedAndItsPopupShowsItInTheShop()
	{
		Commands.Start();
		// GetFreeSkin picks a skin from IAPs.FREE_SKINS, unlocks it, counts one FreeSkinGained in
		// analytics and opens the NewSkin popup.
		Run("click TabUIController.GetFreeSkin");
		string skin = Tab.newSkinPopup.skinName;
		Assert.True(IAPs.FREE_SKINS.ContainsKey(skin));
		Assert.Contains(skin, SharedData.savedSharedData.unlocked_skins);
		Assert.Equal(1L, SharedData.analytics[AnalyticsData.FreeSkinGained]);
		Assert.True(Tab.IsPopupOpen(PopupName.NewSkin));
		// HighlightAndShowSkin closes the popup and opens the Customize tab on that skin. Because
		// the skin is owned, the apply button shows.
		Run("click UINewSkin.HighlightAndShowSkin", "wait 1");
		Assert.False(Tab.IsPopupOpen(PopupName.NewSkin));
		Assert.Equal(TabName.Customize, Tab.CurrentTab);
		Assert.Equal(StoreManager.Instance.Get(skin).GetName(), Tab.shopSkin.title.text);
		Assert.True(Tab.shopSkin.applyButton.activeSelf);
	}

	[Fact]
	public void EveryFreeSkinOwnedGivesNothing()
	{
		Commands.Start();
		// Every free skin is owned here, so GetFreeSkin has nothing to give: the unlocked list
		// keeps its count and no popup opens.
		SharedData.savedSharedData.unlocked_skins.AddRange(IAPs.FREE_SKINS.Keys);
		int owned = SharedData.savedSharedData.unlocked_skins.Count;
		Tab.GetFreeSkin();
		Assert.Equal(owned, SharedData.savedSharedData.unlocked_skins.Count);
		Assert.False(Tab.IsPopupOpen(PopupName.NewSkin));
	}

	[Fact]
	public void TheGiftTimerOpensTheWheelAndComesBackInFiveDays()
	{
		Commands.Start();
		// The value string is passed to Set unchanged.
		EndsNow(TimerManager.TimerActions.GET_GIFT, "2sdfsdfm");
		Assert.True(Tab.IsPopupOpen(PopupName.MisteryBox));
		TimerManager.TimerData next = Singleton<TimerManager>.Instance.Get(TimerManager.TimerActions.GET_GIFT)[0];
		// The next gift timer ends five days from now, which is 432000 s, with up to 60 s of
		// slack.
		Assert.InRange(next.endTime - Tools.GetCurrentUnixTimestampSeconds(), 5 * 86400 - 60, 5 * 86400);
	}

	[Fact]
	public void TheUndosTimerRefillsTheTimeCoins()
	{
		Commands.Start();
		// With undoMax 5 and undoCount 1, the undo timer fills the count back up to the maximum,
		// 5.
		SharedData.savedSharedData.undoMax = 5;
		SharedData.savedSharedData.undoCount = 1;
		EndsNow(TimerManager.TimerActions.GET_UNDOS, "");
		Assert.Equal(5, SharedData.savedSharedData.undoCount);
	}

	[Fact]
	public void TheHelpTimerOffersTheSolutionOnlyWhileBlockedOnThatLevel()
	{
		Commands.Start();
		// The level is not blocked, so the help timer for the current level, LID0, opens nothing.
		EndsNow(TimerManager.TimerActions.GET_HELPCALLBACK, "LID0");
		Assert.False(Tab.IsPopupOpen(PopupName.SolutionEnable));
		SharedData.savedCurrentLevel.isBlocked = true;
		// The level is blocked, but the timer names LID1 while LID0 is being played, so still
		// nothing opens.
		EndsNow(TimerManager.TimerActions.GET_HELPCALLBACK, "LID1");
		Assert.False(Tab.IsPopupOpen(PopupName.SolutionEnable));
		// Blocked and naming the current level: this time freeSolution is set and the
		// SolutionEnable popup opens.
		EndsNow(TimerManager.TimerActions.GET_HELPCALLBACK, "LID0");
		Assert.True(Tab.freeSolution);
		Assert.True(Tab.IsPopupOpen(PopupName.SolutionEnable));
	}
}
