// Moving jobs: one tile by arrow and swipe, walking to a tapped cell, pushing block groups.
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class MoveTests : Fresh
{
	static Vector2 At => SharedData.player.position;
	static int Moves => SharedData.savedCurrentLevel.moveCount;
	static string Blocks() => string.Join(" ", SharedData.worldManager.level.blocks.Where(b => b.group != -1).Select(b => b.type + "@" + b.x + "," + b.y));

	[Fact]
	public void ArrowsAndSwipesMoveOneTileAndAWallStopsTheMove()
	{
		Boot();
		Vector2 start = At;
		Run("up");
		Assert.Equal(start, At);
		Assert.Equal(0, Moves);
		Run("right");
		Assert.Equal(start + Vector2.right, At);
		Run("swipe right");
		Assert.Equal(start + Vector2.right * 2, At);
		Assert.Equal(2, Moves);
		Run("swipe up");
		Assert.Equal(start + Vector2.right * 2, At);
		Assert.Equal(2, Moves);
	}

	[Fact]
	public void ATapWalksAroundWallsAndATapOnAnUnreachableCellDoesNotMove()
	{
		Boot("LID6");
		Run("tap 6 3");
		// Around the % block and the wall under (4,3): the shortest path has 9 steps.
		Assert.Equal(new Vector2(6, 3), At);
		Assert.Equal(9, Moves);
		// (8,1) lies behind the ± block; no reachable cell is nearer to it than (6,3).
		Run("tap 8 1");
		Assert.Equal(new Vector2(6, 3), At);
		Assert.Equal(9, Moves);
	}

	[Fact]
	public void APushMovesTheGroupAndAPushIntoAWallShakesAndMovesNothing()
	{
		Boot("LID1");
		Run("right", "right", "right", "right");
		Assert.Equal("#@5,2 #@6,2 $@7,2", Blocks());
		Assert.Equal(3, SharedData.savedCurrentLevel.blockMoveCount);
		// The ## group stands against the vertical-only $: the push is refused with the shake.
		MasterAudio.played.Clear();
		Run("right");
		Assert.Equal(new Vector2(4, 2), At);
		Assert.Equal("#@5,2 #@6,2 $@7,2", Blocks());
		Assert.Contains("Bad_move", MasterAudio.played);
		Run("down", "right", "right", "right", "up");
		Assert.Equal("#@5,2 #@6,2 $@7,1", Blocks());
		MasterAudio.played.Clear();
		Run("up");
		Assert.Equal(new Vector2(7, 2), At);
		Assert.Equal("#@5,2 #@6,2 $@7,1", Blocks());
		Assert.Contains("Bad_move", MasterAudio.played);
		// The contact marker between $ and the wall.
		Transform lo = SharedData.worldManager.LevelObject.transform;
		Assert.Contains(Enumerable.Range(0, lo.childCount), i => lo.GetChild(i).gameObject.name.StartsWith("HitBox"));
		Assert.Equal(4, SharedData.savedCurrentLevel.blockMoveCount);
	}

	[Fact]
	public void TouchingGroupsMoveTogether()
	{
		Boot("LID2");
		Run("right", "right");
		Assert.Equal(new Vector2(2, 2), At);
		Assert.Equal(new[] { 3, 4, 5 }, SharedData.worldManager.level.blocks.Where(b => b.y == 2 && b.group != -1 && b.x < 10).Select(b => b.x).OrderBy(x => x));
	}
}
