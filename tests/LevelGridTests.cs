// The level grid job: the Levels popup lists every level in lines of eight with stars, mode badges and lock state;
// a cell's OnClick shows the level page and playing it loads that level.
using System.Linq;
using Xunit;

public class LevelGridTests : Fresh
{
	/// <summary>
	/// Only cells in active lines whose button is interactable are counted. The first test expects
	/// this count to equal the number of rows in Google2u.LevelDatas, which means one interactable
	/// cell per level.
	/// </summary>
	static UILevelElement[] Cells => ((ListingLevels)Commands.FindComponent("ListingLevels")).lines.Where(l => l.gameObject.activeSelf)
		.SelectMany(l => l.elementsInLine).Where(e => e.button.interactable).ToArray();

	[Fact]
	public void TheGridListsEveryLevelAndAChosenLevelIsPlayed()
	{
		Commands.Start();
		// These moves finish LID0. The 3-second wait gives the game time to load the next level,
		// LID1, which the following assert checks.
		Run("right", "right", "right", "right", "right", "right", "right", "right", "up", "right", "right", "right", "wait 3");
		Assert.Equal("LID1", SharedData.worldManager.level.uid);
		string shown = Run("click TabUIController.ShowPopup Levels", "show");
		// In the show text, each cell prints its uid, its stars as * and -, any mode badges, and
		// "locked" while closed. "<" marks the level being played: here LID1, and LID0 in the
		// second test.
		Assert.Contains("level line 0: [LID0] [LID1 --- <] [LID2 --- locked] [LID3 --- locked] [LID4 --- locked] [LID5 --- locked] [LID6 --- locked] [LID7 --- locked]\n", shown);
		Assert.Contains("level line 1: [LID8 --- locked] [LID10 --- locked] [LID16 --- locked] [LID20 --- locked] [LID24 --- locked]\n", shown);
		Assert.Equal(Google2u.LevelDatas.Instance.Rows.Count, Cells.Length);
		// #0 is the first cell, LID0. It is unlocked, so OnClick opens its level page with the
		// title "Wake Up".
		Run("click UILevelElement#0.OnClick");
		Assert.Equal("Wake Up", SharedData.tabMenu.levelPageTitle.text);
		Assert.Contains("Popup:Level", SharedData.tabMenu.OpenPageNames());
		// PlayLevel 0 plus the wait loads LID0 and leaves the tab menu closed.
		Run("click TabUIController.PlayLevel 0", "wait 3");
		Assert.Equal(("LID0", MenuStatus.Closed), (SharedData.worldManager.level.uid, SharedData.tabMenu.menuStatus));
	}

	[Fact]
	public void CellsShowEarnedStarsAndModeBadgesAndLockedCellsDoNotOpen()
	{
		Commands.Start();
		// Star names are the uid followed by c and an index. LID2 gets two stars and shows **-,
		// LID0 gets one, and the stars are added before the popup is shown.
		SharedData.savedSharedData.stars.AddRange(new[] { "LID2c0", "LID2c1", "LID0c0" });
		// State 2|8 makes LID2 show the badges T and C. State 4 makes LID3 show P, but LID3 still
		// prints as locked.
		SharedData.savedSharedData.levels_states["LID2"] = 2 | 8;
		SharedData.savedSharedData.levels_states["LID3"] = 4;
		// With a saved record, LID2's cell opens. LID3 has only a state and no record, so it stays
		// locked.
		SharedData.savedLevels["LID2"] = new _SavedLevelData { uid = "LID2" };
		string shown = Run("click TabUIController.ShowPopup Levels", "show");
		Assert.Contains("[LID0 <] [LID1 --- locked] [LID2 **- T C] [LID3 --- P locked]", shown);
		// Cell #1 is LID1, which is locked here, so clicking it opens no level page.
		Run("click UILevelElement#1.OnClick");
		Assert.DoesNotContain("Popup:Level", SharedData.tabMenu.OpenPageNames());
		Run("click UILevelElement#2.OnClick");
		// Clicking the open cell #2 shows LID2's page titled "Chain" and stores the uid under
		// SelectedLevel in the tab menu's data.
		Assert.Equal(("Chain", "LID2"), (SharedData.tabMenu.levelPageTitle.text, SharedData.tabMenu.data["SelectedLevel"]));
	}
}
