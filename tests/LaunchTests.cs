// The launch job: a first launch plays the intro and starts LID0 facing right; a second launch restores the save.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchTests : Fresh
{
	[Fact]
	public void FirstLaunchPlaysTheIntroAndASecondLaunchRestoresTheSave()
	{
		Assert.Equal(new[] { "Loader", "Intro", "Game" }, Commands.Start());
		Assert.Equal("LID0", SharedData.worldManager.level.uid);
		Vector2 start = new Vector2(SharedData.startX, SharedData.startY);
		Assert.Equal(start, SharedData.player.position);
		Engine.Run(1f);
		// InitializeGame's automatic MoveCommand(RIGHT) turns the robot right; the first typed move takes it one cell right.
		Assert.Equal(Directions.RIGHT, SharedData.player.direction);
		Run("right");
		Assert.Equal(start + Vector2.right, SharedData.player.position);
		Run("right");
		Run("right");
		Run("quit");
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SaveFile.xii")));
		string level = SharedData.worldManager.level.uid;
		Vector2 player = SharedData.player.position;
		var blocks = Blocks();
		int history = SharedData.gameplay.history.Count;
		Assert.NotEqual(0, history);

		Assert.Equal(new[] { "Loader", "Game" }, Relaunch());
		Assert.Equal(level, SharedData.worldManager.level.uid);
		Assert.Equal(player, SharedData.player.position);
		Assert.Equal(blocks, Blocks());
		Assert.Equal(history, SharedData.gameplay.history.Count);
	}

	static List<string> Blocks() => SharedData.worldManager.level.blocks.Select(b => b.type + "@" + b.x + "," + b.y).OrderBy(s => s).ToList();
}
