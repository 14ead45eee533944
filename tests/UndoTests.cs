// Rewind and restart: holding Rewind takes moves and pushes back (a time coin a rewind); restarting puts the level back at its start.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class UndoTests : Fresh
{
	internal static BlockData Block(char type) => SharedData.worldManager.level.blocks.Single(b => b.type == type);
	internal static Vector2 Player => SharedData.player.position;
	static _SavedSharedData Save => SharedData.savedSharedData;

	// LID0: ¤..#.....█ — four steps right leave the player at 4,2 and the block pushed twice to 5,2.
	static void EarnCoinsAndPushTwice()
	{
		Run("click TabUIController.FreeUndoLimit false", "right", "right", "right", "right");
		Assert.Equal(new Vector2(4, 2), Player);
		Assert.Equal(5, Block('#').x);
		Assert.Equal(3, Save.undoCount);
	}

	[Fact]
	public void HoldingRewindTakesEveryMoveBackForOneTimeCoin()
	{
		Boot();
		EarnCoinsAndPushTwice();
		Run("key Backspace 3");
		// the step off the entrance is not in the history: the entrance closed behind it
		Assert.Equal(new Vector2(1, 2), Player);
		Assert.Equal(3, Block('#').x);
		Assert.Empty(SharedData.gameplay.history);
		Assert.Equal(1, SharedData.savedCurrentLevel.moveCount);
		Assert.Equal(0, SharedData.savedCurrentLevel.blockMoveCount);
		Assert.Equal(2, Save.undoCount);
	}

	[Fact]
	public void TheUndoButtonStopsOnReleaseLatestMoveFirstAndChargesOnlyAfterAMove()
	{
		Boot();
		EarnCoinsAndPushTwice();
		Run("click UndoButtonUI.StartUndo", "click UndoButtonUI.StopUndo", "wait 1");
		// both pushes went back (0.3 s each) before the release; the plain move before them stays
		Assert.Equal(new Vector2(2, 2), Player);
		Assert.Equal(3, Block('#').x);
		Assert.Single(SharedData.gameplay.history);
		Assert.Equal(2, Save.undoCount);
		Run("key Backspace 0.1", "wait 1");
		Assert.Equal(new Vector2(1, 2), Player);
		Assert.Equal(2, Save.undoCount);
		Run("right", "key Backspace 0.1", "wait 1");
		Assert.Equal(new Vector2(1, 2), Player);
		Assert.Equal(1, Save.undoCount);
	}

	[Fact]
	public void WithNoTimeCoinsLeftRewindOpensTheReloadPopupInstead()
	{
		Boot();
		Run("click TabUIController.FreeUndoLimit false", "key Backspace 1");
		Assert.Empty(SharedData.tabMenu.OpenPageNames());
		Save.undoCount = 0;
		Run("right", "right", "right", "key Backspace 1");
		Assert.Equal(new Vector2(3, 2), Player);
		Assert.Equal(2, SharedData.gameplay.history.Count);
		Assert.Equal(new[] { "Popup:Reload Undos" }, SharedData.tabMenu.OpenPageNames());
		// the popup opens on its first message; its button switches to the second
		UndoAlertMenuController alert = UnityEngine.Object.FindObjectOfType<UndoAlertMenuController>();
		Assert.True(alert.message1.activeSelf && !alert.message2.activeSelf);
		Run("click UndoAlertMenuController.ShowMessage2");
		Assert.True(!alert.message1.activeSelf && alert.message2.activeSelf);
	}

	[Fact]
	public void WithUndoMaxZeroRewindDoesNothing()
	{
		Boot();
		Run("right", "right", "right", "key Backspace 1", "click UndoButtonUI.StartUndo", "click UndoButtonUI.StopUndo");
		Assert.Equal(new Vector2(3, 2), Player);
		Assert.Equal(2, SharedData.gameplay.history.Count);
		Assert.Empty(SharedData.tabMenu.OpenPageNames());
	}

	[Fact]
	public void RestartPutsBlocksCoinsAndPlayerBackAndCountsTheReset()
	{
		Boot("LID6", GameMode.CollectMania);
		Run("right", "down", "up", "right");
		Assert.Single(SharedData.worldManager.level.collects, c => c.pickedUp);
		Assert.Equal(3, Block('%').x);
		Run("click TabUIController.RestartLevel", "wait 1");
		Assert.Equal(new Vector2(SharedData.startX, SharedData.startY), Player);
		Assert.Equal(2, Block('%').x);
		Assert.Equal(3, SharedData.worldManager.level.collects.Count(c => !c.pickedUp));
		Assert.Empty(SharedData.gameplay.history);
		Assert.Equal(0, SharedData.savedCurrentLevel.moveCount);
		Assert.Equal(1, SharedData.savedCurrentLevel.resetCount);
		Assert.Equal(1, Save.totalResets);
	}
}
