// The save-and-restore job: pausing saves, and the next launch (after the app was killed) restores the level, the player,
// the moved blocks, the undo history and the open exit; a save made for another map rebuilds the level; a saved position on a wall
// goes back to the start; a corrupt save starts on the default level.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RestoreTests : Fresh
{
	static string SaveFile => Path.Combine(Application.persistentDataPath, "SaveFile.xii");

	static List<string> Blocks() => SharedData.worldManager.level.blocks.Where(b => b.group != -1).Select(b => b.type + "@" + b.x + "," + b.y).OrderBy(s => s).ToList();

	// First launch on LID0 with three undos: two steps right, then a push of the block '#' from (3,2) to (4,2).
	static void PlayAndPause()
	{
		Commands.Start();
		SharedData.tabMenu.FreeUndoLimit(false);
		Run("right", "right", "right");
		File.Delete(SaveFile);
		Run("pause on");
		Assert.True(File.Exists(SaveFile));
	}

	[Fact]
	public void PauseSavesAndTheNextLaunchRestoresLevelPlayerBlocksAndHistory()
	{
		PlayAndPause();
		var blocks = Blocks();
		var history = SharedData.gameplay.history.Select(h => (h.pos, h.dir)).ToList();
		Assert.Contains("#@4,2", blocks);

		Relaunch();
		Assert.Equal("LID0", SharedData.worldManager.level.uid);
		Assert.Equal(new Vector2(3, 2), SharedData.player.position);
		Assert.Equal(blocks, Blocks());
		Assert.Equal(history, SharedData.gameplay.history.Select(h => (h.pos, h.dir)).ToList());
		// The restored history rewinds the push.
		Run("key Backspace 1", "wait 1");
		Assert.Contains("#@3,2", Blocks());
		// A level saved with its exit open comes back with it open.
		Run("right", "right", "right", "right", "pause on");
		Assert.True(SharedData.exitDoor.isOpen);
		Relaunch();
		Assert.True(SharedData.exitDoor.isOpen);
	}

	// An update changed the map: the save's hash no longer matches, so the level starts over, with no moves to rewind,
	// and the record takes the new hash, so the next launch restores the moves made since.
	[Fact]
	public void ASaveForAnotherMapRebuildsTheLevelFromTheStartOnce()
	{
		PlayAndPause();
		SharedData.savedCurrentLevel.hashCode = 1;
		SharedData.savedSharedData.Save();

		Relaunch();
		Assert.Equal(new Vector2(SharedData.startX, SharedData.startY), SharedData.player.position);
		Assert.Contains("#@3,2", Blocks());
		Assert.Empty(SharedData.gameplay.history);
		Assert.Equal(0, SharedData.savedCurrentLevel.moveCount);
		Run("key Backspace 1", "wait 1");
		Assert.Contains("#@3,2", Blocks());
		Assert.Equal(3, SharedData.savedSharedData.undoCount);

		Run("right", "right", "pause on");
		Relaunch();
		Assert.Equal(new Vector2(SharedData.startX + 2, SharedData.startY), SharedData.player.position);
	}

	// A save that puts the player on a wall (a cell an update walled off) sends him back to the level start.
	[Fact]
	public void ASavedPositionOnAWallRestoresThePlayerAtTheStart()
	{
		PlayAndPause();
		SharedData.savedCurrentLevel.playerPositionX = 3;
		SharedData.savedCurrentLevel.playerPositionY = 0;
		SharedData.savedSharedData.Save();
		Relaunch();
		Assert.Equal(new Vector2(SharedData.startX, SharedData.startY), SharedData.player.position);
		Assert.Contains("#@4,2", Blocks());
	}

	[Fact]
	public void AnUnreadableSaveFileStartsFreshOnTheDefaultLevel()
	{
		Commands.Start();
		File.WriteAllBytes(SaveFile, Enumerable.Range(0, 600).Select(i => (byte)(i * 7)).ToArray());
		Relaunch();
		Assert.True(Commands.GameRunning);
		Assert.Equal("LID0", SharedData.worldManager.level.uid);
		Assert.Equal(new Vector2(SharedData.startX, SharedData.startY), SharedData.player.position);
		Assert.Equal("ALSF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(SaveFile), 4, 4));
	}

	// A save naming a level the game no longer has: a critical error is sent, the saved level is dropped for the default one, the rest of the save is kept.
	[Fact]
	public void ASaveOfAnUnknownLevelFallsBackToTheDefaultLevelAndKeepsTheProgress()
	{
		PlayAndPause();
		SharedData.savedCurrentLevel.uid = "LID99";
		SharedData.savedSharedData.Save();
		GameAnalyticsSDK.GameAnalytics.events.Clear();
		Relaunch();
		Assert.Contains(GameAnalyticsSDK.GameAnalytics.events, e => e.StartsWith("error:Critical:SaveCorrupted"));
		Assert.Equal("LID0", SharedData.worldManager.level.uid);
		Assert.Equal(new Vector2(SharedData.startX, SharedData.startY), SharedData.player.position);
		Assert.Equal(3, SharedData.savedSharedData.undoMax);
	}
}
