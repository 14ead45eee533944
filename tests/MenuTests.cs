// The menu jobs: opening and closing the tab menu by keys and buttons, tabs and pad bumpers, undo refused in the menu,
// and the alert box and popup pages (ShowAlert, ShowPopup, RemovePages, RemovePagesType, RemoveAllPages).
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Fresh
{
	/// <summary>
	/// A short alias so the asserts below read against the tab menu directly.
	/// </summary>
	static TabUIController Tab => SharedData.tabMenu;

	/// <summary>
	/// Each open page is written as "Type:Name" and joined with " &gt; ". When no page is open the
	/// result is the empty string, which the last popup test relies on.
	/// </summary>
	static string Pages => string.Join(" > ", Tab.OpenPageNames());

	[Fact]
	public void KeysOpenAndCloseTheMenuTabsSwitchAndUndoIsRefusedInTheMenu()
	{
		Commands.Start();
		// FreeUndoLimit(false) grants the undos that the rewinds below spend, starting from an
		// undoCount of 3.
		Run("click TabUIController.FreeUndoLimit false", "right", "right");
		int history = SharedData.gameplay.history.Count;
		Assert.Equal(1, history);
		Run("key M");
		Assert.Equal((MenuStatus.Open, TabName.CurrentLevel), (Tab.menuStatus, Tab.CurrentTab));
		// Backspace is refused while the menu is open: the history length is unchanged and
		// undoCount stays at 3.
		Run("key Backspace", "wait 1");
		Assert.Equal((history, 3), (SharedData.gameplay.history.Count, SharedData.savedSharedData.undoCount));
		Run("click TabUISelector#3.OnSelect");
		Assert.Equal(TabName.Stats, Tab.CurrentTab);
		// Bumper #1 steps to the next tab: two steps lead from Stats to Settings, and a third
		// wraps round to CurrentLevel. Bumper #0 steps back from CurrentLevel to Settings.
		Run("click UiBumpers#1.OnSelect", "click UiBumpers#1.OnSelect");
		Assert.Equal(TabName.Settings, Tab.CurrentTab);
		Run("click UiBumpers#1.OnSelect");
		Assert.Equal(TabName.CurrentLevel, Tab.CurrentTab);
		Run("click UiBumpers#0.OnSelect");
		Assert.Equal(TabName.Settings, Tab.CurrentTab);
		// Key C closes the menu, and CurrentTab reads None while it is closed.
		Run("key C");
		Assert.Equal((MenuStatus.Closed, TabName.None), (Tab.menuStatus, Tab.CurrentTab));
		// Once the menu is closed, the same key rewinds one move. The history drops by one and
		// undoCount drops from 3 to 2.
		Run("key Backspace", "wait 1");
		Assert.Equal((history - 1, 2), (SharedData.gameplay.history.Count, SharedData.savedSharedData.undoCount));
		// ToggleMenu reopens on Settings, the tab shown before the close, even though CurrentTab
		// read None in between.
		Run("click TabUIController.ToggleMenu");
		Assert.Equal(TabName.Settings, Tab.CurrentTab);
		Run("key Escape");
		Assert.Equal(MenuStatus.Closed, Tab.menuStatus);
	}

	[Fact]
	public void ARewindHeldIntoAPopupStopsWhenItsKeyIsReleased()
	{
		Commands.Start();
		Run("click TabUIController.FreeUndoLimit false", "right", "right", "right", "right");
		// past the anti-cheat limit the rewind opens the Mint alert as it starts
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Mint", 25);
		int history = SharedData.gameplay.history.Count;
		// Backspace is held for 0.15 s. The rewind removes at least one move before the alert
		// opens, but the history never empties.
		Run("key Backspace 0.15", "wait 3");
		Assert.Equal("Alert:Alert", Pages);
		Assert.InRange(SharedData.gameplay.history.Count, 1, history - 1);
	}

	[Fact]
	public void CancelClosesTheTopPopupFirstAndTheRewindButtonInTheMenuClosesIt()
	{
		Commands.Start();
		// ShowMenu 2 opens the Progress tab, and the Credits popup is stacked above it.
		Run("click TabUIController.ShowMenu 2", "click TabUIController.ShowPopup Credits");
		// Escape removes only the top popup, leaving the Progress tab open.
		Run("key Escape");
		Assert.Equal("Tab:Progress", Pages);
		// Calling Rewind while the menu is open closes the menu.
		Run("click Gameplay.Rewind");
		Assert.Equal(MenuStatus.Closed, Tab.menuStatus);
	}

	[Fact]
	public void OutsideALevelTheBumpersWrapPastTheFirstTab()
	{
		Commands.Start();
		Run("key M", "click TabUISelector#5.OnSelect");
		// The level type is set to LevelSelector. From Settings, the next bumper now wraps to
		// Customize instead of CurrentLevel as in the first test, and the previous bumper comes
		// back to Settings.
		SharedData.currentLevelType = LevelType.LevelSelector;
		Run("click UiBumpers#1.OnSelect");
		Assert.Equal(TabName.Customize, Tab.CurrentTab);
		Run("click UiBumpers#0.OnSelect");
		Assert.Equal(TabName.Settings, Tab.CurrentTab);
	}

	[Fact]
	public void ShowAlertOpensTheBoxWithItsTypeAndMessageAndCancelClosesIt()
	{
		Commands.Start();
		// ShowAlert takes the screen type first and the message after it. With no menu open before
		// the alert, Escape leaves the menu closed.
		Assert.Contains("alert box Error screen: Cloud save failed", Run("click TabUIController.ShowAlert Error Cloud save failed", "show"));
		Run("key Escape");
		Assert.Equal(MenuStatus.Closed, Tab.menuStatus);
		// ShowMenu 3 opens the Stats tab, and the Success type turns on the success screen of the
		// alert box.
		Run("click TabUIController.ShowMenu 3", "click TabUIController.ShowAlert Success Saved");
		Assert.True(Tab.alertBox.screenSuccess.activeSelf);
		// Back removes only the alert and leaves the Stats tab showing.
		Run("click TabUIController.Back");
		Assert.Equal("Tab:Stats", Pages);
		// RemoveAllPages closes both the alert and the tab, which hides the alert box and closes
		// the menu.
		Run("click TabUIController.ShowAlert Info Hello", "click TabUIController.RemoveAllPages");
		Assert.Equal((MenuStatus.Closed, false), (Tab.menuStatus, Tab.alertBox.isActiveAndEnabled));
	}

	[Fact]
	public void ShowPopupOpensEachPageAndTheRemoveCallsCloseThem()
	{
		Commands.Start();
		// Every PopupName except None is opened at once.
		PopupName[] all = System.Enum.GetValues(typeof(PopupName)).Cast<PopupName>().Where(p => p != PopupName.None).ToArray();
		foreach (PopupName p in all) Tab.ShowPopup(p);
		// One engine step is needed before the popups report activeInHierarchy.
		Engine.Step();
		Assert.Equal(24, all.Count(p => Tab.IsPopupOpen(p) && Tab.popups[(int)p].activeInHierarchy));
		// The pages are listed in the order they were opened, so the Alert page sits at the index
		// of its enum value.
		Assert.Equal("Alert:Alert", Tab.OpenPageNames()[(int)PopupName.Alert]);
		// RemovePages takes popup names as command arguments; "Reload Undos" is written here with
		// a space.
		Run("click TabUIController.RemovePages Reload Undos", "click TabUIController.RemovePages Levels");
		Assert.False(Tab.IsPopupOpen(PopupName.ReloadUndos) || Tab.IsPopupOpen(PopupName.Levels) || Tab.popups[0].activeSelf);
		Run("click TabUIController.RemovePagesType Alert");
		// After ReloadUndos, Levels and Alert are removed, 24 - 3 = 21 pages remain.
		Assert.Equal((21, false), (Tab.OpenPageNames().Count, Tab.IsPopupOpen(PopupName.Alert)));
		// When no tab is open, removing every Popup page also closes the menu.
		Run("click TabUIController.RemovePagesType Popup");
		Assert.Equal(MenuStatus.Closed, Tab.menuStatus);
		// When a tab is open, removing the popups leaves that tab showing. Passing true in the
		// next line closes the menu as well.
		Run("click TabUIController.ShowMenu 4", "click TabUIController.ShowPopup Share", "click TabUIController.RemovePagesType Popup");
		Assert.Equal("Tab:Shop", Pages);
		Run("click TabUIController.ShowPopup Share", "click TabUIController.RemovePagesType Popup true");
		Assert.Equal(MenuStatus.Closed, Tab.menuStatus);
		// RemoveAllPages removes the tab together with the popups, so Pages becomes empty.
		Run("click TabUIController.ShowMenu 4", "click TabUIController.ShowPopup Credits", "click TabUIController.RemoveAllPages");
		Assert.Equal((MenuStatus.Closed, ""), (Tab.menuStatus, Pages));
	}
}
