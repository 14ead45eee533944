// The receptor and obstacle jobs: the orb on every receptor opens the receptor walls (LID4 "Temple"); a fire obstacle blocks until the fire tool is picked up, then burns away (LID5 "Hot Path").
using System.Linq;
using UnityEngine;
using Xunit;

public class TileTests : LevelFresh
{
	/// <summary>
	/// Receptor walls are the blocks of type '●'; a fresh array is built on each call, so it
	/// reflects the current walkable state.
	/// </summary>
	static BlockData[] ReceptorWalls() => SharedData.worldManager.level.blocks.Where(b => b.type == '●').ToArray();

	// LID4: the orb (3,2) goes right twice, then up onto the receptor (5,1) from below.
	static readonly string[] OrbOnReceptor = { "right", "right", "right", "right", "down", "right", "up" };

	[Fact]
	public void TheOrbOnTheReceptorOpensTheReceptorWalls()
	{
		Boot("LID4", GameMode.Adventure);
		Run(OrbOnReceptor);
		// '◊' is the orb block, found on the receptor at (5,1).
		Assert.Equal(new Vector2(5, 1), SharedData.worldManager.level.blocks.Single(b => b.type == '◊').Position());
		Assert.All(ReceptorWalls(), b => Assert.True(b.walkable));
		Run("right", "right");
		// Two more moves through the open walls reach (7,2), where the exit is open.
		Assert.Equal(new Vector2(7, 2), SharedData.player.position);
		Assert.True(SharedData.exitDoor.isOpen);
	}

	[Fact]
	public void AReceptorWallRefusesThePlayerUntilTheOrbIsInAndClosesWhenTheOrbIsTakenBack()
	{
		Boot("LID4", GameMode.Adventure);
		// Three time coins let the undo later take the push back.
		SharedData.savedSharedData.undoMax = SharedData.savedSharedData.undoCount = 3;
		Run("right", "right", "down", "right", "right", "right");
		Assert.Equal(new Vector2(5, 3), SharedData.player.position);
		int moves = SharedData.savedCurrentLevel.moveCount;
		// Walking into the closed wall neither moves the player nor counts a move.
		Run("right");
		Assert.Equal((new Vector2(5, 3), moves), (SharedData.player.position, SharedData.savedCurrentLevel.moveCount));
		Assert.All(ReceptorWalls(), b => Assert.False(b.walkable));
		// This route pushes the orb up onto the receptor.
		Run("left", "left", "left", "up", "right", "right", "down", "right", "up");
		Assert.All(ReceptorWalls(), b => Assert.True(b.walkable));
		// One undo takes the push back: the orb returns to (5,2) and the walls close again.
		Run("click UndoButtonUI.StartUndo", "click UndoButtonUI.StopUndo", "wait 1");
		Assert.Equal(new Vector2(5, 2), SharedData.worldManager.level.blocks.Single(b => b.type == '◊').Position());
		Assert.All(ReceptorWalls(), b => Assert.False(b.walkable));
	}

	[Fact]
	public void TheFireBlocksWithoutCountingAMoveUntilTheFireToolIsPickedUpThenBurnsAway()
	{
		Boot("LID5", GameMode.Adventure);
		// 'ƒ' is the fire obstacle.
		BlockData fire = SharedData.worldManager.level.blocks.Single(b => b.type == 'ƒ');
		Run("right", "right", "right", "right");
		Assert.Equal(new Vector2(3, 2), SharedData.player.position);
		// The fourth press is blocked by the fire and counts nothing; the history stays one entry
		// behind the move count.
		Assert.Equal((3, 2), (SharedData.savedCurrentLevel.moveCount, SharedData.gameplay.history.Count));
		Assert.False(fire.activated);
		Run("up", "left");
		// Bit 0 of availableTools turns on once the fire tool at the end of up, left is picked up.
		Assert.Equal(1u, SharedData.savedSharedData.availableTools & 1);
		Run("right", "down", "right");
		Assert.Equal(new Vector2(3, 2), SharedData.player.position);
		Run("wait 2");
		// After two seconds the fire is activated and its lit object is hidden.
		Assert.True(fire.activated);
		Assert.False(fire.gameObject.GetComponent<ObstacleState>().GOn.activeSelf);
		Run("right", "right");
		Assert.Equal(new Vector2(5, 2), SharedData.player.position);
		// The history still trails the move count by one, as it did before the fire burned away.
		Assert.Equal(SharedData.gameplay.history.Count + 1, SharedData.savedCurrentLevel.moveCount);
	}
}

static class BlockPositions
{
	/// <summary>
	/// Gives a block its grid position, for comparing it with Vector2 positions.
	/// </summary>
	public static Vector2 Position(this BlockData b) => new Vector2(b.x, b.y);
}
