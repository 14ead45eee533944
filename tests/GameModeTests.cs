// The game-mode job: TimeAttack fails when the timer runs out, PerfectMove past the block-move limit, CollectMania shows the end collectible once every coin is taken; finishing a mode sets its level-state bit.
using UnityEngine;
using Xunit;

public class GameModeTests : LevelFresh
{
	/// <summary>
	/// A failed level has no collectible, is blocked and keeps its exit shut, all three at once.
	/// </summary>
	static bool Failed() => SharedData.worldManager.level.collectibles.Count == 0 && SharedData.savedCurrentLevel.isBlocked && !SharedData.exitDoor.isOpen;

	[Fact]
	public void TimeAttackFailsWhenTheTimerRunsOutAndTheUndoButtonThenRestarts()
	{
		Boot("LID7", GameMode.TimeAttack);
		SharedData.savedSharedData.undoMax = SharedData.savedSharedData.undoCount = 3;
		Run(SolveLID7);
		Assert.True(SharedData.exitDoor.isOpen);
		Assert.False(Failed());
		// Twenty seconds run out the 20 s TimeAttack clock, so the level fails even though the
		// exit had opened.
		Run("wait 20");
		Assert.True(Failed());
		Run("right");
		Assert.Equal((new Vector2(8, 2), 10), (SharedData.player.position, SharedData.savedCurrentLevel.moveCount));
		// After the failure the undo button acts as a reset: StopUndo restarts at (0,2) and clears
		// the block, and a move then brings back one collectible.
		Assert.True(SharedData.gameplayMenu.UndoButton.isReset);
		Run("click UndoButtonUI.StopUndo", "wait 1");
		Assert.Equal(new Vector2(0, 2), SharedData.player.position);
		Assert.False(SharedData.savedCurrentLevel.isBlocked);
		Run("right", "wait 1");
		Assert.Single(SharedData.worldManager.level.collectibles);
	}

	[Fact]
	public void PerfectMoveFailsPastTheBlockMoveLimit()
	{
		Boot("LID7", GameMode.PerfectMove);
		// Five rights make three block moves, LID7's limit, which still passes; the fourth push
		// below fails the level.
		Run("right", "right", "right", "right", "right");
		Assert.Equal(3, SharedData.savedCurrentLevel.blockMoveCount);
		Assert.False(Failed());
		Run("down", "right", "right", "up", "wait 1");
		Assert.Equal(4, SharedData.savedCurrentLevel.blockMoveCount);
		Assert.True(Failed());
	}

	[Fact]
	public void FinishingTheModeSetsItsLevelStateBitAndGivesBits()
	{
		Boot("LID7", GameMode.TimeAttack);
		int bits = SharedData.savedSharedData.bitsCount;
		Run(SolveLID7);
		Run("right", "wait 3");
		// Bit 1 is the finish and bit 2 TimeAttack; the mask 15 keeps the low four bits, and
		// finishing the mode pays 15 bits.
		Assert.Equal(1u | 2u, State("LID7") & 15);
		Assert.Equal(bits + 15, SharedData.savedSharedData.bitsCount);
	}

	// LID6: coins at (1,3), (5,1) and (7,1); ± is pushed right twice, then down from (8,1) to free the exit.
	static readonly string[] TakeEveryCoin = { "right", "down", "up", "up", "right", "right", "down", "right", "right", "up", "down", "right", "right", "up", "wait 1" };

	[Fact]
	public void CollectManiaShowsTheEndCollectibleWhenEveryCoinIsTakenAndFinishingSetsTheCollectBit()
	{
		Boot("LID6", GameMode.CollectMania);
		// In CollectMania the collectible list starts empty; the coins count in gameModeCollects,
		// three for LID6.
		Assert.Empty(SharedData.worldManager.level.collectibles);
		Run(TakeEveryCoin);
		Assert.Equal(SharedData.worldManager.level.endPoint, Assert.Single(SharedData.worldManager.level.collectibles).coords);
		Run("right", "down", "right", "wait 3");
		Assert.Equal(1u | 8u, State("LID6") & 15);
	}

	[Fact]
	public void CollectManiaShowsNoEndCollectibleWhenTheCollectBitIsAlreadySet()
	{
		Boot("LID6", GameMode.CollectMania);
		// With the collect bit 8 set before the coins are taken, all three still count but no end
		// collectible appears.
		SharedData.savedSharedData.levels_states["LID6"] |= 8;
		Run(TakeEveryCoin);
		Assert.Equal(3, SharedData.savedCurrentLevel.gameModeCollects.Count);
		Assert.Empty(SharedData.worldManager.level.collectibles);
	}
}
