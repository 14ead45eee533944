// The exit job: a reachable exit opens; walking through it leads through the exit level into the next level, saves the finished level with its stats and writes the save file.
using System.IO;
using UnityEngine;
using Xunit;

// The state bits of a level and the LID7 solution, shared by the level tests.
public abstract class LevelFresh : Fresh
{
	protected static uint State(string uid) => SharedData.savedSharedData.levels_states.TryGetValue(uid, out uint s) ? s : 0u;

	// LID7 "Counted" solved in its 3 block moves: # pushed twice, £ pushed up from below; the robot then stands before the exit.
	protected static readonly string[] SolveLID7 = { "right", "right", "right", "right", "down", "right", "right", "right", "up", "right" };
}

public class ExitTests : LevelFresh
{
	[Fact]
	public void WalkingThroughTheOpenExitFinishesTheLevelAndLeadsThroughTheExitLevelIntoTheNext()
	{
		Boot("LID6", GameMode.Adventure);
		Assert.False(SharedData.exitDoor.isOpen);
		Run(CollectTests.SolveBlindAlley);
		Assert.True(SharedData.exitDoor.isOpen);
		string save = Path.Combine(Application.persistentDataPath, "SaveFile.xii");
		File.Delete(save);
		Run("right", "wait 3");
		Assert.Equal(LevelType.Exit, SharedData.worldManager.level.type);
		Assert.Equal(1u, State("LID6") & 1);
		Assert.True(SharedData.savedLevels["LID6"].finished);
		Assert.Equal((19, 4), (SharedData.savedLevels["LID6"].moveCount, SharedData.savedLevels["LID6"].blockMoveCount));
		Assert.True(File.Exists(save));
		for (int i = 0; i < 7; i++) Run("right");
		Run("wait 3");
		Assert.Equal("LID7", SharedData.worldManager.level.uid);
		Assert.Equal(new Vector2(0, 2), SharedData.player.position);
		Assert.Equal(Directions.RIGHT, SharedData.player.direction);
		SharedData.savedLevels.Clear();
		_SavedSharedData.Load();
		Assert.Equal(1u, State("LID6") & 1);
	}

	[Fact]
	public void AGotoLinkBelowTheSelectorLeadsThroughACornerIntoTheLevelFacingOn()
	{
		Boot("LID6", GameMode.Adventure);
		Run("click Gameplay.GoToLevelSelector", "wait 2", "up");
		Assert.Equal(LevelType.LevelSelector, SharedData.worldManager.level.type);
		Run("key DownArrow 0.1");
		bool corner = false;
		for (int i = 0; i < 20; i++)
		{
			corner |= SharedData.worldManager.level.type == LevelType.Corner;
			Run("wait 0.3");
		}
		Assert.True(corner);
		Assert.Equal("LID6", SharedData.worldManager.level.uid);
		Assert.Equal((new Vector2(0, 2), Directions.RIGHT), (SharedData.player.position, SharedData.player.direction));
	}

	// The exit table's list columns read back as their text, by index and by name.
	[Fact]
	public void AnExitRowGivesItsListColumnsAsText()
	{
		Google2u.ExitLevelDatasRow row = Google2u.ExitLevelDatas.Instance.Rows[2];
		Assert.Equal(("Xid2", "Xid2", ""), (row.GetStringDataByIndex(4), row.GetStringData("prefab"), row.GetStringData("padding")));
	}
}
