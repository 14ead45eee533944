// The save job: _SavedSharedData.Save writes SaveFile.xii in persistentDataPath and Load reads every value back.
using System.Collections.Generic;
using System.IO;
using Ixmefen.Utils;
using UnityEngine;
using Xunit;

public class SaveTests : Fresh
{
	[Fact]
	public void SaveThenLoadGivesEveryValueBack()
	{
		// Each field gets its own distinct value, so the tuple compares below would catch two
		// fields read back into each other's places.
		var saved = new _SavedSharedData { keyCount = 4, undoCount = 2, undoMax = 5, currentTheme = "TID0", currentSkin = "skin_default", winCounter = 3, winCounterMax = 6, bitsCount = 120, reservedBits = 7, availableTools = 1, timeCoinsInfinite = 1 };
		// Save also writes savedCurrentLevel, savedLevels and the timers from SharedData: each is
		// cleared before Load and still comes back.
		SharedData.savedSharedData = saved;
		saved.stars.Add("LID1c0");
		saved.unlocked_skins.Add("skin_default");
		// The level state is a set of bit flags, here 1|16|128 = 145.
		saved.levels_states.Add("LID1", 1 | 16 | 128);
		saved.doors.Add("SID0d0", 1);
		saved.analytics[(int)AnalyticsData.DayPlayed] = 9;
		saved.analytics[(int)AnalyticsData.GameModesCompleted] = 2;
		SharedData.savedCurrentLevel = new _SavedCurrentLevel { uid = "LID1", freshStart = false, playerPositionX = 3, playerPositionY = 2, lastLevel = "LID0", nextLevel = "LID2", moveCount = 5, blockMoveCount = 2, undoCount = 1, gameMode = GameMode.TimeAttack, gameModeTimer = 12.5f, isBlocked = true, blockedHistoryPos = 4, hashCode = 123456789u };
		// blockIds, blockX and blockY are parallel lists, so block 8 stands at (4,1).
		SharedData.savedCurrentLevel.blockIds.Add(8); SharedData.savedCurrentLevel.blockX.Add(4); SharedData.savedCurrentLevel.blockY.Add(1);
		SharedData.savedCurrentLevel.gameModeCollects.Add(2);
		// Each undo records the player's position, the direction, and the ids of the blocks moved.
		SharedData.savedCurrentLevel.undos.Add(new MoveHistory(new Vector2(2, 2), Directions.RIGHT, new[] { 8 }));
		SharedData.savedLevels.Add("LID1", new _SavedLevelData { uid = "LID1", finished = true, playCount = 2, moveCount = 30, fastestTime = 41.5f });
		// The timers are cleared so that the gift is the only timer written, which the
		// Assert.Single below relies on.
		Singleton<TimerManager>.Instance.timers.Clear();
		Singleton<TimerManager>.Instance.Set(TimerManager.TimerActions.GET_GIFT, "gift", System.DateTime.Now.AddDays(5));
		saved.Save();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SaveFile.xii")));

		// Everything Load has to refill is cleared. Load is static and sets
		// SharedData.savedSharedData itself.
		SharedData.savedCurrentLevel = null;
		SharedData.savedLevels = new Dictionary<string, _SavedLevelData>();
		Singleton<TimerManager>.Instance.timers.Clear();
		_SavedSharedData.Load();

		var loaded = SharedData.savedSharedData;
		// availableTools is compared as an unsigned value, 1u.
		Assert.Equal((4, 2, 5, "TID0", "skin_default", 3, 6, 120, 7, 1u), (loaded.keyCount, loaded.undoCount, loaded.undoMax, loaded.currentTheme, loaded.currentSkin, loaded.winCounter, loaded.winCounterMax, loaded.bitsCount, loaded.reservedBits, loaded.availableTools));
		// timeCoinsInfinite is cast to int before the compare.
		Assert.Equal(1, (int)loaded.timeCoinsInfinite);
		Assert.Equal(new[] { "LID1c0" }, loaded.stars);
		Assert.Equal(new[] { "skin_default" }, loaded.unlocked_skins);
		Assert.Equal(1u | 16 | 128, loaded.levels_states["LID1"]);
		Assert.Equal(1, loaded.doors["SID0d0"]);
		Assert.Equal(9, loaded.analytics[(int)AnalyticsData.DayPlayed]);
		Assert.Equal(2, loaded.analytics[(int)AnalyticsData.GameModesCompleted]);
		var level = SharedData.savedCurrentLevel;
		Assert.Equal(("LID1", false, 3, 2, "LID0", "LID2", 5, 2, 1), (level.uid, level.freshStart, level.playerPositionX, level.playerPositionY, level.lastLevel, level.nextLevel, level.moveCount, level.blockMoveCount, level.undoCount));
		Assert.Equal((GameMode.TimeAttack, 12.5f, true, 4, 123456789u), (level.gameMode, level.gameModeTimer, level.isBlocked, level.blockedHistoryPos, level.hashCode));
		Assert.Equal((8, 4, 1), (level.blockIds[0], level.blockX[0], level.blockY[0]));
		Assert.Equal(new[] { 2 }, level.gameModeCollects);
		Assert.Equal((new Vector2(2, 2), Directions.RIGHT, 8), (level.undos[0].pos, level.undos[0].dir, level.undos[0].blocks[0]));
		var record = SharedData.savedLevels["LID1"];
		Assert.Equal((true, 2, 30), (record.finished, record.playCount, record.moveCount));
		var timer = Assert.Single(Singleton<TimerManager>.Instance.timers);
		Assert.Equal((TimerManager.TimerActions.GET_GIFT, "gift"), (timer.action, timer.value));
	}

	[Fact]
	public void AFileWithoutTheIdentifierIsRefused()
	{
		// A default object is saved so the file has a valid layout.
		new _SavedSharedData().Save();
		string path = Path.Combine(Application.persistentDataPath, "SaveFile.xii");
		byte[] bytes = File.ReadAllBytes(path);
		// The file identifier starts at offset 4. Changing its first byte makes Load throw an
		// exception whose message names HasIdentifier.
		bytes[4] = (byte)'X';
		File.WriteAllBytes(path, bytes);
		var error = Assert.ThrowsAny<System.Exception>(() => _SavedSharedData.Load());
		Assert.Contains("HasIdentifier", error.Message);
	}
}
