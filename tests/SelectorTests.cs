// The level selector job: back to the selector at the level's link, info and goto links, auto-exit.
using UnityEngine;
using Xunit;

public class SelectorTests : Fresh
{
	static Vector2 At => SharedData.player.position;
	static string Uid => SharedData.worldManager.level.uid;
	static object Selected => SharedData.tabMenu.data["SelectedLevel"];

	static void BackToSelector()
	{
		Run("click Gameplay.GoToLevelSelector");
		Engine.Run(2f);
		Assert.Equal("SID0", Uid);
	}

	[Fact]
	public void BackAtTheSelectorLinksSelectAndPlayLevelsAndAutoExitWalksToTheNextOne()
	{
		Boot("LID6");
		BackToSelector();
		// SID0 lists LID0|LID6|LID7: LID6's goto link is the second ♦.
		Assert.Equal(new Vector2(4, 3), At);
		Run("up");
		Assert.Equal("LID6", Selected);
		// Auto-exit on a selector walks to the info tile of the first unfinished level.
		Run("right", "key X");
		Engine.Run(1f);
		Assert.Equal(new Vector2(2, 2), At);
		Assert.Equal("LID0", Selected);
		// On an info tile auto-exit steps down onto the goto link, which plays the level.
		Run("key X");
		Engine.Run(3f);
		Assert.Equal("LID0", Uid);
	}

	[Fact]
	public void TutorialLevelsGoBackToTheFirstLevelsLink()
	{
		Boot("LID3");
		BackToSelector();
		Assert.Equal(new Vector2(2, 3), At);
		Assert.Equal("SID0", SharedData.savedCurrentLevel.uid);
		Assert.Equal("LID0", SharedData.savedCurrentLevel.lastLevel);
	}

	[Fact]
	public void AGotoLinkOfAFinishedLevelOpensItsPage()
	{
		Boot("LID6");
		BackToSelector();
		SharedData.savedLevels["LID6"].finished = true;
		Run("up", "down");
		Engine.Run(2f);
		Assert.Equal("SID0", Uid);
		// Like a door, the link is not stepped on: its level page opens instead.
		Assert.Equal(new Vector2(4, 2), At);
		Assert.Contains("Popup:" + TabUIController.LevelPageName, SharedData.tabMenu.OpenPageNames());
	}

	[Fact]
	public void AutoExitWalksToTheExitOnlyOnceItCanBeReached()
	{
		Boot();
		Vector2 start = At;
		Run("key X");
		Engine.Run(1f);
		Assert.Equal(start, At);
		Run("right", "right", "right", "right", "right", "right", "right");
		Assert.True(SharedData.exitDoor.isOpen);
		Run("key X");
		Engine.Run(3f);
		Assert.Equal("LID1", Uid);
		Assert.True(SharedData.savedLevels["LID0"].finished);
	}
}
