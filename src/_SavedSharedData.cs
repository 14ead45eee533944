/*
 * Holds the game-wide save state and converts it to and from one FlatBuffers buffer. The buffer is
 * stored as SaveFile.xii under the persistent data path, or on tvOS as a Base64 string in
 * PlayerPrefs. Load reads the buffer and checks its identifier. It then publishes the result
 * through SharedData.savedSharedData, SharedData.savedCurrentLevel, SharedData.savedLevels and the
 * TimerManager singleton's timer list. Save gathers from the same places. It builds child strings,
 * vectors and tables before each parent table, passes the bytes to Write and, when asked and the
 * preferences allow, to GoogleCloud.Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using Ixmefen.Utils;
using ixmeFen.AfterLoop.Saves;
using FlatBuffers;
using UnityEngine;

public class _SavedSharedData
{
	public _SavedSharedData()
	{
	}

	/// <summary>
	/// Checks the same storage that Write uses: the "saveData" PlayerPrefs key on tvOS, otherwise
	/// the save file under the persistent data path.
	/// </summary>
	public static bool Exists()
	{
		if (Tools.IsTvOS)
		{
			return PlayerPrefs.HasKey("saveData");
		}
		return File.Exists(SaveData.GetPath("SaveFile.xii"));
	}

	public static void Load()
	{
		// Load throws rather than returning defaults when nothing is stored, so Exists is the
		// check to make before calling it.
		if (!_SavedSharedData.Exists())
		{
			throw new Exception("Load failed : File does 'SaveFile.xii' not exist");
		}
		ByteBuffer bb;
		if (Tools.IsTvOS)
		{
			// On tvOS the buffer is kept as Base64 text, the form Write stores.
			// Convert.FromBase64String throws FormatException on malformed text.
			string encoded = PlayerPrefs.GetString("saveData");
			byte[] buffer = Convert.FromBase64String(encoded);
			bb = new ByteBuffer(buffer);
		}
		else
		{
			bb = new ByteBuffer(File.ReadAllBytes(SaveData.GetPath("SaveFile.xii")));
		}
		FBS_SharedData rootAsFBS_SharedData = FBS_SharedData.GetRootAsFBS_SharedData(bb);
		// Rejects a buffer that lacks the file identifier FinishFBS_SharedDataBuffer writes in
		// Save. The check runs before any field is read through the root accessor.
		if (!FBS_SharedData.FBS_SharedDataBufferHasIdentifier(bb))
		{
			throw new Exception("Load failed : FBS_SharedDataBufferHasIdentifier failed");
		}
		// This object is filled completely and published only at the end of Load, so an exception
		// partway through leaves SharedData.savedSharedData unchanged.
		// SharedData.savedCurrentLevel, the timers and SharedData.savedLevels are assigned
		// earlier.
		_SavedSharedData savedSharedData = new _SavedSharedData();
		// Receives the build string written by the last Save, which stores
		// CurrentBundleVersion.version rather than this field.
		savedSharedData.version = rootAsFBS_SharedData.Version;
		savedSharedData.firstTimePlaying = rootAsFBS_SharedData.FirstTimePlaying;
		savedSharedData.keyCount = rootAsFBS_SharedData.KeyCount;
		savedSharedData.undoInfinite = rootAsFBS_SharedData.UndoInfinite;
		savedSharedData.undoCount = rootAsFBS_SharedData.UndoCount;
		savedSharedData.undoMax = rootAsFBS_SharedData.UndoMax;
		savedSharedData.currentTheme = rootAsFBS_SharedData.CurrentTheme;
		savedSharedData.currentSkin = rootAsFBS_SharedData.CurrentSkin;
		savedSharedData.winCounter = rootAsFBS_SharedData.WinCounter;
		savedSharedData.winCounterMax = rootAsFBS_SharedData.WinCounterMax;
		savedSharedData.timeCoinsInfinite = rootAsFBS_SharedData.TimeCoinsInfinite;
		for (int i = 0; i < rootAsFBS_SharedData.StarsLength; i++)
		{
			savedSharedData.stars.Add(rootAsFBS_SharedData.GetStars(i));
		}
		for (int j = 0; j < rootAsFBS_SharedData.UnlockedSkinsLength; j++)
		{
			savedSharedData.unlocked_skins.Add(rootAsFBS_SharedData.GetUnlockedSkins(j));
		}
		// Level-state ids and values are two parallel vectors paired by index. The loop is bounded
		// by LevelStatesLength, so the ids vector must be at least that long. Dictionary.Add
		// throws ArgumentException on a repeated id.
		for (int k = 0; k < rootAsFBS_SharedData.LevelStatesLength; k++)
		{
			savedSharedData.levels_states.Add(rootAsFBS_SharedData.GetLevelStatesIds(k), rootAsFBS_SharedData.GetLevelStates(k));
		}
		// Doors use the same id/value pairing by index as the level states, bounded by
		// DoorsLength, and a repeated id throws the same way.
		for (int l = 0; l < rootAsFBS_SharedData.DoorsLength; l++)
		{
			savedSharedData.doors.Add(rootAsFBS_SharedData.GetDoorsIds(l), rootAsFBS_SharedData.GetDoors(l));
		}
		savedSharedData.startedDate = rootAsFBS_SharedData.StartedDate;
		savedSharedData.lastPlayedDate = rootAsFBS_SharedData.LastPlayedDate;
		savedSharedData.totalTimePlayed = rootAsFBS_SharedData.TotalTimePlayed;
		savedSharedData.totalResets = rootAsFBS_SharedData.TotalResets;
		savedSharedData.totalUndos = rootAsFBS_SharedData.TotalUndos;
		savedSharedData.totalMoves = rootAsFBS_SharedData.TotalMoves;
		savedSharedData.totalBlockMoves = rootAsFBS_SharedData.TotalBlockMoves;
		savedSharedData.settingMusic = rootAsFBS_SharedData.SettingMusic;
		savedSharedData.settingSoundFX = rootAsFBS_SharedData.SettingSoundFX;
		savedSharedData.bitsCount = rootAsFBS_SharedData.BitsCount;
		savedSharedData.randomBitsTimer = rootAsFBS_SharedData.RandomBitsTimer;
		savedSharedData.firstKeyDate = rootAsFBS_SharedData.FirstKeyDate;
		savedSharedData.exitWithBits = rootAsFBS_SharedData.ExitWithBits;
		savedSharedData.availableTools = rootAsFBS_SharedData.AvailableTools;
		savedSharedData.reservedBits = rootAsFBS_SharedData.ReservedBits;
		// analytics is sized from the AnalyticsData enum. A stored vector longer than that throws
		// IndexOutOfRangeException, and a shorter one leaves the remaining slots at 0.
		for (int m = 0; m < rootAsFBS_SharedData.AnalyticsLength; m++)
		{
			savedSharedData.analytics[m] = rootAsFBS_SharedData.GetAnalytics(m);
		}
		// An absent or empty stored string keeps the string.Empty default, so Load never sets
		// currentDoorHack to null.
		if (!string.IsNullOrEmpty(rootAsFBS_SharedData.CurrentDoorHack))
		{
			savedSharedData.currentDoorHack = rootAsFBS_SharedData.CurrentDoorHack;
		}
		savedSharedData.currentDoorHackTime = rootAsFBS_SharedData.CurrentDoorHackTime;
		for (int n = 0; n < rootAsFBS_SharedData.SavedRobotsLength; n++)
		{
			savedSharedData.savedRobots.Add(rootAsFBS_SharedData.GetSavedRobots(n));
		}
		// When Save had no current level it omits this field, so the block is skipped and
		// SharedData.savedCurrentLevel keeps whatever value it already had.
		if (rootAsFBS_SharedData.LevelCurrent != null)
		{
			_SavedCurrentLevel savedCurrentLevel = new _SavedCurrentLevel();
			savedCurrentLevel.uid = rootAsFBS_SharedData.LevelCurrent.Uid;
			savedCurrentLevel.freshStart = rootAsFBS_SharedData.LevelCurrent.FreshStart;
			savedCurrentLevel.playerPositionX = rootAsFBS_SharedData.LevelCurrent.PlayerPositionX;
			savedCurrentLevel.playerPositionY = rootAsFBS_SharedData.LevelCurrent.PlayerPositionY;
			savedCurrentLevel.levelSeletor = rootAsFBS_SharedData.LevelCurrent.LevelSeletor;
			savedCurrentLevel.lastLevel = rootAsFBS_SharedData.LevelCurrent.LastLevel;
			savedCurrentLevel.nextLevel = rootAsFBS_SharedData.LevelCurrent.NextLevel;
			savedCurrentLevel.moveCount = rootAsFBS_SharedData.LevelCurrent.MoveCount;
			savedCurrentLevel.blockMoveCount = rootAsFBS_SharedData.LevelCurrent.BlockMoveCount;
			savedCurrentLevel.undoCount = rootAsFBS_SharedData.LevelCurrent.UndoCount;
			savedCurrentLevel.resetCount = rootAsFBS_SharedData.LevelCurrent.ResetCount;
			// GameMode, and later Directions, are stored as bytes and cast back to the enums; any
			// byte value casts without error.
			savedCurrentLevel.gameMode = (GameMode)rootAsFBS_SharedData.LevelCurrent.GameMode;
			savedCurrentLevel.gameModeTimer = rootAsFBS_SharedData.LevelCurrent.GameModeTimer;
			savedCurrentLevel.isBlocked = rootAsFBS_SharedData.LevelCurrent.Blocked;
			savedCurrentLevel.blockedHistoryPos = rootAsFBS_SharedData.LevelCurrent.BlockedHistoryPos;
			// The three block lists are rebuilt side by side from the FBS_BlockPos tables, so
			// index i of each belongs to the same block, the layout Save reads back.
			savedCurrentLevel.blockIds = new List<int>();
			savedCurrentLevel.blockX = new List<int>();
			savedCurrentLevel.blockY = new List<int>();
			savedCurrentLevel.timer = rootAsFBS_SharedData.LevelCurrent.Timer;
			savedCurrentLevel.hashCode = rootAsFBS_SharedData.LevelCurrent.HashCode;
			savedCurrentLevel.blockedCount = rootAsFBS_SharedData.LevelCurrent.BlockedCount;
			for (int blockIndex = 0; blockIndex < rootAsFBS_SharedData.LevelCurrent.BlocksLength; blockIndex++)
			{
				FBS_BlockPos block = rootAsFBS_SharedData.LevelCurrent.GetBlocks(blockIndex);
				savedCurrentLevel.blockIds.Add(block.Id);
				savedCurrentLevel.blockX.Add(block.X);
				savedCurrentLevel.blockY.Add(block.Y);
			}
			// Capacity is preset to the stored length, and the values are then copied in stored
			// order.
			savedCurrentLevel.gameModeCollects = new List<int>(rootAsFBS_SharedData.LevelCurrent.GameModeCollectsLength);
			for (int collectIndex = 0; collectIndex < rootAsFBS_SharedData.LevelCurrent.GameModeCollectsLength; collectIndex++)
			{
				savedCurrentLevel.gameModeCollects.Add(rootAsFBS_SharedData.LevelCurrent.GetGameModeCollects(collectIndex));
			}
			// Each undo step becomes a MoveHistory. Its position is the stored integer pair turned
			// into a Vector2, and its block ids are copied into a fresh int array.
			savedCurrentLevel.undos = new List<MoveHistory>(rootAsFBS_SharedData.LevelCurrent.UndosLength);
			for (int undoIndex = 0; undoIndex < rootAsFBS_SharedData.LevelCurrent.UndosLength; undoIndex++)
			{
				FBS_MoveHistory undo = rootAsFBS_SharedData.LevelCurrent.GetUndos(undoIndex);
				int[] undoBlocks = new int[undo.BlocksLength];
				for (int undoBlockIndex = 0; undoBlockIndex < undoBlocks.Length; undoBlockIndex++)
				{
					undoBlocks[undoBlockIndex] = undo.GetBlocks(undoBlockIndex);
				}
				savedCurrentLevel.undos.Add(new MoveHistory(new Vector2(undo.PosX, undo.PosY), (Directions)undo.Dir, undoBlocks));
			}
			SharedData.savedCurrentLevel = savedCurrentLevel;
		}
		// The singleton's timer list is replaced, not merged, so timers present before Load are
		// dropped even when the stored vector is empty.
		Singleton<TimerManager>.Instance.timers = new List<TimerManager.TimerData>(rootAsFBS_SharedData.TimersLength);
		for (int timerIndex = 0; timerIndex < rootAsFBS_SharedData.TimersLength; timerIndex++)
		{
			FBS_Timers timer = rootAsFBS_SharedData.GetTimers(timerIndex);
			Singleton<TimerManager>.Instance.timers.Add(new TimerManager.TimerData
			{
				action = (TimerManager.TimerActions)timer.Action,
				startTime = timer.StartedDate,
				endTime = timer.FinishDate,
				value = timer.Value
			});
		}
		// Each record is keyed by its stored uid. Dictionary.Add throws ArgumentException if that
		// uid is already in SharedData.savedLevels, for example when Load runs twice without the
		// dictionary being cleared.
		for (int levelIndex = 0; levelIndex < rootAsFBS_SharedData.LevelsLength; levelIndex++)
		{
			_SavedLevelData savedLevelData = new _SavedLevelData();
			FBS_LevelData level = rootAsFBS_SharedData.GetLevels(levelIndex);
			savedLevelData.uid = level.Uid;
			savedLevelData.finished = level.Finished;
			savedLevelData.playCount = level.PlayCount;
			savedLevelData.moveCount = level.MoveCount;
			savedLevelData.blockMoveCount = level.BlockMoveCount;
			savedLevelData.undoCount = level.UndoCount;
			savedLevelData.resetCount = level.ResetCount;
			savedLevelData.startedDate = level.StartedDate;
			savedLevelData.lastPlayedDate = level.LastPlayedDate;
			savedLevelData.finishDate = level.FinishDate;
			savedLevelData.gameModeMoveCount = level.GameModeMoveCount;
			savedLevelData.gameModeCollected = level.GameModeCollected;
			savedLevelData.gameModeTimer = level.GameModeTimer;
			savedLevelData.fastestTime = level.FastestTime;
			savedLevelData.blockedCount = level.BlockedCount;
			SharedData.savedLevels.Add(savedLevelData.uid, savedLevelData);
		}
		SharedData.savedSharedData = savedSharedData;
	}

	/// <summary>
	/// Adds the seconds since lastPlayedDate to totalTimePlayed and moves lastPlayedDate to now, so
	/// repeated calls do not count the same span twice. Example: lastPlayedDate 1000, now 1060 and
	/// totalTimePlayed 500 give 560 and a lastPlayedDate of 1060.
	/// </summary>
	public long GetTotalTime()
	{
		this.totalTimePlayed += Tools.GetCurrentUnixTimestampSeconds() - this.lastPlayedDate;
		this.lastPlayedDate = Tools.GetCurrentUnixTimestampSeconds();
		return this.totalTimePlayed;
	}

	/// <summary>
	/// Counts calls and asks for a cloud copy only on even counts. The first call (counter 1) saves
	/// locally, the second (counter 2) also requests a cloud save, and so on. saveCounter is not
	/// serialized, so it restarts at 0 on each new instance.
	/// </summary>
	public void Save()
	{
		this.saveCounter++;
		this.Save(this.saveCounter % 2 == 0);
	}

	/// <summary>
	/// Serializes the whole state into one FlatBuffers buffer and always writes it locally.
	/// cloudSave adds an upload only when the preference check below also passes.
	/// </summary>
	public void Save(bool cloudSave)
	{
		bool cloudSaveEnabled = true;
		// A cloud upload needs all of these: "genuine" true, "enableCloudSave" present and true,
		// "needRestart" false, and "ActivateCloudSave" true. Failing any one keeps the save local.
		if (!ObscuredPrefs.GetBool("genuine") || !ObscuredPrefs.HasKey("enableCloudSave") || !ObscuredPrefs.GetBool("enableCloudSave") || ObscuredPrefs.GetBool("needRestart") || !ObscuredPrefs.GetBool("ActivateCloudSave"))
		{
			cloudSaveEnabled = false;
		}
		// The store manager saves its own data first, before this buffer is built.
		Singleton<StoreManager>.Instance.Save();
		// Folds the current session into totalTimePlayed and lastPlayedDate so that the values
		// written below are current.
		this.GetTotalTime();
		// FlatBuffers builds from the end of its buffer toward the front. Every string, vector and
		// child table must therefore be finished before the table that refers to it is started,
		// and only one table or vector may be open at a time. The initial size of 1 grows as
		// needed.
		FlatBufferBuilder flatBufferBuilder = new FlatBufferBuilder(1);
		// Stays default when there is no current level; in that case it is never added to the root
		// table.
		Offset<FBS_CurrentLevel> currentLevelOffset = default(Offset<FBS_CurrentLevel>);
		_SavedCurrentLevel savedCurrentLevel = SharedData.savedCurrentLevel;
		if (savedCurrentLevel != null)
		{
			StringOffset uidOffset = flatBufferBuilder.CreateString(savedCurrentLevel.uid);
			StringOffset lastLevelOffset = flatBufferBuilder.CreateString(savedCurrentLevel.lastLevel);
			StringOffset nextLevelOffset = flatBufferBuilder.CreateString(savedCurrentLevel.nextLevel);
			// Vector elements are prepended, so adding from the last index to the first leaves
			// them in list order in the buffer. Each vector below follows this pattern.
			FBS_CurrentLevel.StartGameModeCollectsVector(flatBufferBuilder, savedCurrentLevel.gameModeCollects.Count);
			for (int i = savedCurrentLevel.gameModeCollects.Count - 1; i >= 0; i--)
			{
				flatBufferBuilder.AddInt(savedCurrentLevel.gameModeCollects[i]);
			}
			VectorOffset collectsVector = flatBufferBuilder.EndVector();
			// Each undo's blocks vector must be ended before any FBS_MoveHistory table is started.
			// That is why one pass stores the vector offsets by index and a later pass builds the
			// tables.
			VectorOffset[] undoBlocksVectors = new VectorOffset[savedCurrentLevel.undos.Count];
			for (int j = undoBlocksVectors.Length - 1; j >= 0; j--)
			{
				FBS_MoveHistory.StartBlocksVector(flatBufferBuilder, savedCurrentLevel.undos[j].blocks.Length);
				for (int k = savedCurrentLevel.undos[j].blocks.Length - 1; k >= 0; k--)
				{
					flatBufferBuilder.AddInt(savedCurrentLevel.undos[j].blocks[k]);
				}
				undoBlocksVectors[j] = flatBufferBuilder.EndVector();
			}
			int[] undoOffsets = new int[savedCurrentLevel.undos.Count];
			for (int l = undoOffsets.Length - 1; l >= 0; l--)
			{
				// Positions are cast from float to int, so fractional parts are dropped (2.7
				// becomes 2). The direction is narrowed to a byte, which Load casts back to
				// Directions.
				undoOffsets[l] = FBS_MoveHistory.CreateFBS_MoveHistory(flatBufferBuilder, (int)savedCurrentLevel.undos[l].pos.x, (int)savedCurrentLevel.undos[l].pos.y, (byte)savedCurrentLevel.undos[l].dir, undoBlocksVectors[l]).Value;
			}
			FBS_CurrentLevel.StartUndosVector(flatBufferBuilder, savedCurrentLevel.undos.Count);
			for (int m = savedCurrentLevel.undos.Count - 1; m >= 0; m--)
			{
				flatBufferBuilder.AddOffset(undoOffsets[m]);
			}
			VectorOffset undosVector = flatBufferBuilder.EndVector();
			// Each block table reads blockX and blockY at the same index as blockIds. Both lists
			// must be at least as long as blockIds, or an ArgumentOutOfRangeException stops the
			// save.
			int[] blockOffsets = new int[savedCurrentLevel.blockIds.Count];
			for (int n = blockOffsets.Length - 1; n >= 0; n--)
			{
				blockOffsets[n] = FBS_BlockPos.CreateFBS_BlockPos(flatBufferBuilder, savedCurrentLevel.blockIds[n], savedCurrentLevel.blockX[n], savedCurrentLevel.blockY[n]).Value;
			}
			FBS_CurrentLevel.StartBlocksVector(flatBufferBuilder, blockOffsets.Length);
			for (int blockIndex = blockOffsets.Length - 1; blockIndex >= 0; blockIndex--)
			{
				flatBufferBuilder.AddOffset(blockOffsets[blockIndex]);
			}
			VectorOffset blocksVector = flatBufferBuilder.EndVector();
			// All children of FBS_CurrentLevel exist at this point, so the table can be opened and
			// its fields added in any order.
			FBS_CurrentLevel.StartFBS_CurrentLevel(flatBufferBuilder);
			FBS_CurrentLevel.AddUid(flatBufferBuilder, uidOffset);
			FBS_CurrentLevel.AddFreshStart(flatBufferBuilder, savedCurrentLevel.freshStart);
			FBS_CurrentLevel.AddPlayerPositionX(flatBufferBuilder, savedCurrentLevel.playerPositionX);
			FBS_CurrentLevel.AddPlayerPositionY(flatBufferBuilder, savedCurrentLevel.playerPositionY);
			FBS_CurrentLevel.AddBlocks(flatBufferBuilder, blocksVector);
			FBS_CurrentLevel.AddLevelSeletor(flatBufferBuilder, savedCurrentLevel.levelSeletor);
			FBS_CurrentLevel.AddLastLevel(flatBufferBuilder, lastLevelOffset);
			FBS_CurrentLevel.AddNextLevel(flatBufferBuilder, nextLevelOffset);
			FBS_CurrentLevel.AddMoveCount(flatBufferBuilder, savedCurrentLevel.moveCount);
			FBS_CurrentLevel.AddBlockMoveCount(flatBufferBuilder, savedCurrentLevel.blockMoveCount);
			FBS_CurrentLevel.AddUndoCount(flatBufferBuilder, savedCurrentLevel.undoCount);
			FBS_CurrentLevel.AddResetCount(flatBufferBuilder, savedCurrentLevel.resetCount);
			FBS_CurrentLevel.AddGameMode(flatBufferBuilder, (byte)savedCurrentLevel.gameMode);
			FBS_CurrentLevel.AddGameModeTimer(flatBufferBuilder, savedCurrentLevel.gameModeTimer);
			FBS_CurrentLevel.AddGameModeCollects(flatBufferBuilder, collectsVector);
			FBS_CurrentLevel.AddUndos(flatBufferBuilder, undosVector);
			FBS_CurrentLevel.AddBlocked(flatBufferBuilder, savedCurrentLevel.isBlocked);
			FBS_CurrentLevel.AddTimer(flatBufferBuilder, savedCurrentLevel.timer);
			FBS_CurrentLevel.AddBlockedHistoryPos(flatBufferBuilder, savedCurrentLevel.blockedHistoryPos);
			FBS_CurrentLevel.AddBlockedCount(flatBufferBuilder, savedCurrentLevel.blockedCount);
			FBS_CurrentLevel.AddHashCode(flatBufferBuilder, savedCurrentLevel.hashCode);
			currentLevelOffset = FBS_CurrentLevel.EndFBS_CurrentLevel(flatBufferBuilder);
		}
		// Each level's uid string is written from the dictionary key, so the key Load uses comes
		// from here, not from _SavedLevelData.uid. The strings are created in a first pass because
		// they cannot be built while a level table is open.
		Dictionary<string, _SavedLevelData> savedLevels = SharedData.savedLevels;
		StringOffset[] levelUidOffsets = new StringOffset[savedLevels.Count];
		_SavedLevelData[] levelDatas = new _SavedLevelData[savedLevels.Count];
		int index = 0;
		foreach (KeyValuePair<string, _SavedLevelData> keyValuePair in savedLevels)
		{
			levelUidOffsets[index] = flatBufferBuilder.CreateString(keyValuePair.Key);
			levelDatas[index] = keyValuePair.Value;
			index++;
		}
		int[] levelOffsets = new int[levelDatas.Length];
		for (int levelIndex = levelOffsets.Length - 1; levelIndex >= 0; levelIndex--)
		{
			_SavedLevelData lvlData = levelDatas[levelIndex];
			FBS_LevelData.StartFBS_LevelData(flatBufferBuilder);
			FBS_LevelData.AddUid(flatBufferBuilder, levelUidOffsets[levelIndex]);
			FBS_LevelData.AddFinished(flatBufferBuilder, lvlData.finished);
			FBS_LevelData.AddPlayCount(flatBufferBuilder, lvlData.playCount);
			FBS_LevelData.AddMoveCount(flatBufferBuilder, lvlData.moveCount);
			FBS_LevelData.AddBlockMoveCount(flatBufferBuilder, lvlData.blockMoveCount);
			FBS_LevelData.AddUndoCount(flatBufferBuilder, lvlData.undoCount);
			FBS_LevelData.AddResetCount(flatBufferBuilder, lvlData.resetCount);
			FBS_LevelData.AddStartedDate(flatBufferBuilder, lvlData.startedDate);
			FBS_LevelData.AddLastPlayedDate(flatBufferBuilder, lvlData.lastPlayedDate);
			FBS_LevelData.AddFinishDate(flatBufferBuilder, lvlData.finishDate);
			FBS_LevelData.AddGameModeMoveCount(flatBufferBuilder, lvlData.gameModeMoveCount);
			FBS_LevelData.AddGameModeCollected(flatBufferBuilder, lvlData.gameModeCollected);
			FBS_LevelData.AddGameModeTimer(flatBufferBuilder, lvlData.gameModeTimer);
			FBS_LevelData.AddFastestTime(flatBufferBuilder, lvlData.fastestTime);
			FBS_LevelData.AddBlockedCount(flatBufferBuilder, lvlData.blockedCount);
			levelOffsets[levelIndex] = FBS_LevelData.EndFBS_LevelData(flatBufferBuilder).Value;
		}
		FBS_SharedData.StartLevelsVector(flatBufferBuilder, levelOffsets.Length);
		for (int i = levelOffsets.Length - 1; i >= 0; i--)
		{
			flatBufferBuilder.AddOffset(levelOffsets[i]);
		}
		VectorOffset levelsVector = flatBufferBuilder.EndVector();
		// The root table's strings are created now, while no table or vector is open.
		StringOffset versionOffset = flatBufferBuilder.CreateString(CurrentBundleVersion.version);
		StringOffset themeOffset = flatBufferBuilder.CreateString(this.currentTheme);
		StringOffset skinOffset = flatBufferBuilder.CreateString(this.currentSkin);
		StringOffset doorHackOffset = flatBufferBuilder.CreateString(this.currentDoorHack);
		// Level states and doors are each split into parallel id and value arrays in a single
		// enumeration, so index i of both arrays comes from the same dictionary entry. Load pairs
		// them back by index.
		StringOffset[] levelStateIdOffsets = new StringOffset[this.levels_states.Count];
		uint[] levelStateValues = new uint[this.levels_states.Count];
		index = 0;
		foreach (KeyValuePair<string, uint> levelState in this.levels_states)
		{
			levelStateIdOffsets[index] = flatBufferBuilder.CreateString(levelState.Key);
			levelStateValues[index] = levelState.Value;
			index++;
		}
		// Stars and unlocked skins are plain string lists, so only their string offsets need
		// collecting before their vectors are built.
		StringOffset[] starOffsets = new StringOffset[this.stars.Count];
		index = 0;
		foreach (string star in this.stars)
		{
			starOffsets[index] = flatBufferBuilder.CreateString(star);
			index++;
		}
		StringOffset[] doorIdOffsets = new StringOffset[this.doors.Count];
		long[] doorValues = new long[this.doors.Count];
		index = 0;
		foreach (KeyValuePair<string, long> door in this.doors)
		{
			doorIdOffsets[index] = flatBufferBuilder.CreateString(door.Key);
			doorValues[index] = door.Value;
			index++;
		}
		StringOffset[] skinOffsets = new StringOffset[this.unlocked_skins.Count];
		index = 0;
		foreach (string skin in this.unlocked_skins)
		{
			skinOffsets[index] = flatBufferBuilder.CreateString(skin);
			index++;
		}
		FBS_SharedData.StartStarsVector(flatBufferBuilder, starOffsets.Length);
		for (int i = starOffsets.Length - 1; i >= 0; i--)
		{
			flatBufferBuilder.AddOffset(starOffsets[i].Value);
		}
		VectorOffset starsVector = flatBufferBuilder.EndVector();
		FBS_SharedData.StartStarsVector(flatBufferBuilder, skinOffsets.Length);
		for (int i = skinOffsets.Length - 1; i >= 0; i--)
		{
			flatBufferBuilder.AddOffset(skinOffsets[i].Value);
		}
		VectorOffset skinsVector = flatBufferBuilder.EndVector();
		// Ids and values go into two separate vectors of equal length, both in dictionary
		// enumeration order.
		FBS_SharedData.StartLevelStatesIdsVector(flatBufferBuilder, levelStateIdOffsets.Length);
		for (int i = levelStateIdOffsets.Length - 1; i >= 0; i--)
		{
			flatBufferBuilder.AddOffset(levelStateIdOffsets[i].Value);
		}
		VectorOffset levelStatesIdsVector = flatBufferBuilder.EndVector();
		FBS_SharedData.StartLevelStatesVector(flatBufferBuilder, levelStateIdOffsets.Length);
		for (int i = levelStateValues.Length - 1; i >= 0; i--)
		{
			flatBufferBuilder.AddUint(levelStateValues[i]);
		}
		VectorOffset levelStatesVector = flatBufferBuilder.EndVector();
		FBS_SharedData.StartDoorsIdsVector(flatBufferBuilder, doorIdOffsets.Length);
		for (int i = doorIdOffsets.Length - 1; i >= 0; i--)
		{
			flatBufferBuilder.AddOffset(doorIdOffsets[i].Value);
		}
		VectorOffset doorsIdsVector = flatBufferBuilder.EndVector();
		FBS_SharedData.StartDoorsVector(flatBufferBuilder, doorValues.Length);
		for (int i = doorValues.Length - 1; i >= 0; i--)
		{
			flatBufferBuilder.AddLong(doorValues[i]);
		}
		VectorOffset doorsVector = flatBufferBuilder.EndVector();
		// One long per analytics slot, written in array order, which Load restores by index.
		FBS_SharedData.StartDoorsVector(flatBufferBuilder, this.analytics.Length);
		for (int i = this.analytics.Length - 1; i >= 0; i--)
		{
			flatBufferBuilder.AddLong(this.analytics[i]);
		}
		VectorOffset analyticsVector = flatBufferBuilder.EndVector();
		// Timer value strings are created before any FBS_Timers table, and each table then refers
		// to the string at the same index. The timer action is stored as an int and cast back to
		// TimerActions by Load.
		StringOffset[] timerValueOffsets = new StringOffset[Singleton<TimerManager>.Instance.timers.Count];
		for (int i = timerValueOffsets.Length - 1; i >= 0; i--)
		{
			timerValueOffsets[i] = flatBufferBuilder.CreateString(Singleton<TimerManager>.Instance.timers[i].value);
		}
		int[] timerOffsets = new int[Singleton<TimerManager>.Instance.timers.Count];
		for (int i = timerOffsets.Length - 1; i >= 0; i--)
		{
			TimerManager.TimerData timerData = Singleton<TimerManager>.Instance.timers[i];
			timerOffsets[i] = FBS_Timers.CreateFBS_Timers(flatBufferBuilder, (int)timerData.action, timerData.startTime, timerData.endTime, timerValueOffsets[i]).Value;
		}
		FBS_SharedData.StartTimersVector(flatBufferBuilder, timerOffsets.Length);
		for (int i = timerOffsets.Length - 1; i >= 0; i--)
		{
			flatBufferBuilder.AddOffset(timerOffsets[i]);
		}
		VectorOffset timersVector = flatBufferBuilder.EndVector();
		// Robot names follow the same pattern: strings first, then a vector of their offsets in
		// list order.
		StringOffset[] robotOffsets = new StringOffset[this.savedRobots.Count];
		for (int i = this.savedRobots.Count - 1; i >= 0; i--)
		{
			robotOffsets[i] = flatBufferBuilder.CreateString(this.savedRobots[i]);
		}
		FBS_SharedData.StartSavedRobotsVector(flatBufferBuilder, robotOffsets.Length);
		for (int i = robotOffsets.Length - 1; i >= 0; i--)
		{
			flatBufferBuilder.AddOffset(robotOffsets[i].Value);
		}
		VectorOffset robotsVector = flatBufferBuilder.EndVector();
		// Every child is now finished, so the root table is opened. All its fields must be added
		// before EndFBS_SharedData closes it.
		FBS_SharedData.StartFBS_SharedData(flatBufferBuilder);
		FBS_SharedData.AddVersion(flatBufferBuilder, versionOffset);
		FBS_SharedData.AddFirstTimePlaying(flatBufferBuilder, this.firstTimePlaying);
		FBS_SharedData.AddKeyCount(flatBufferBuilder, this.keyCount);
		FBS_SharedData.AddUndoInfinite(flatBufferBuilder, this.undoInfinite);
		FBS_SharedData.AddUndoCount(flatBufferBuilder, this.undoCount);
		FBS_SharedData.AddUndoMax(flatBufferBuilder, this.undoMax);
		FBS_SharedData.AddCurrentTheme(flatBufferBuilder, themeOffset);
		FBS_SharedData.AddCurrentSkin(flatBufferBuilder, skinOffset);
		FBS_SharedData.AddWinCounter(flatBufferBuilder, this.winCounter);
		FBS_SharedData.AddWinCounterMax(flatBufferBuilder, this.winCounterMax);
		FBS_SharedData.AddStars(flatBufferBuilder, starsVector);
		FBS_SharedData.AddUnlockedSkins(flatBufferBuilder, skinsVector);
		FBS_SharedData.AddLevelStatesIds(flatBufferBuilder, levelStatesIdsVector);
		FBS_SharedData.AddLevelStates(flatBufferBuilder, levelStatesVector);
		// The field is added only when a current level exists, so it is absent otherwise, and Load
		// then skips restoring a current level.
		if (savedCurrentLevel != null)
		{
			FBS_SharedData.AddLevelCurrent(flatBufferBuilder, currentLevelOffset);
		}
		FBS_SharedData.AddDoorsIds(flatBufferBuilder, doorsIdsVector);
		FBS_SharedData.AddDoors(flatBufferBuilder, doorsVector);
		FBS_SharedData.AddStartedDate(flatBufferBuilder, this.startedDate);
		FBS_SharedData.AddLastPlayedDate(flatBufferBuilder, this.lastPlayedDate);
		FBS_SharedData.AddTotalTimePlayed(flatBufferBuilder, this.totalTimePlayed);
		FBS_SharedData.AddTotalResets(flatBufferBuilder, this.totalResets);
		FBS_SharedData.AddTotalUndos(flatBufferBuilder, this.totalUndos);
		FBS_SharedData.AddTotalMoves(flatBufferBuilder, this.totalMoves);
		FBS_SharedData.AddTotalBlockMoves(flatBufferBuilder, this.totalBlockMoves);
		FBS_SharedData.AddSettingMusic(flatBufferBuilder, this.settingMusic);
		FBS_SharedData.AddSettingSoundFX(flatBufferBuilder, this.settingSoundFX);
		FBS_SharedData.AddLevels(flatBufferBuilder, levelsVector);
		FBS_SharedData.AddTimers(flatBufferBuilder, timersVector);
		FBS_SharedData.AddBitsCount(flatBufferBuilder, this.bitsCount);
		FBS_SharedData.AddRandomBitsTimer(flatBufferBuilder, this.randomBitsTimer);
		FBS_SharedData.AddSavedRobots(flatBufferBuilder, robotsVector);
		FBS_SharedData.AddFirstKeyDate(flatBufferBuilder, this.firstKeyDate);
		FBS_SharedData.AddCurrentDoorHack(flatBufferBuilder, doorHackOffset);
		FBS_SharedData.AddCurrentDoorHackTime(flatBufferBuilder, this.currentDoorHackTime);
		FBS_SharedData.AddAnalytics(flatBufferBuilder, analyticsVector);
		FBS_SharedData.AddExitWithBits(flatBufferBuilder, this.exitWithBits);
		FBS_SharedData.AddAvailableTools(flatBufferBuilder, this.availableTools);
		FBS_SharedData.AddReservedBits(flatBufferBuilder, this.reservedBits);
		FBS_SharedData.AddTimeCoinsInfinite(flatBufferBuilder, this.timeCoinsInfinite);
		Offset<FBS_SharedData> sharedDataOffset = FBS_SharedData.EndFBS_SharedData(flatBufferBuilder);
		// Finishing writes the root offset and the file identifier that Load later checks with
		// FBS_SharedDataBufferHasIdentifier.
		FBS_SharedData.FinishFBS_SharedDataBuffer(flatBufferBuilder, sharedDataOffset);
		// The finished bytes run from DataBuffer.Position to the end of the backing array, and
		// Offset is their length. ToArray therefore copies exactly the serialized buffer.
		using (MemoryStream memoryStream = new MemoryStream(flatBufferBuilder.DataBuffer.Data, flatBufferBuilder.DataBuffer.Position, flatBufferBuilder.Offset))
		{
			byte[] data = memoryStream.ToArray();
			_SavedSharedData.Write(data);
			// cloudSave comes from the caller and cloudSaveEnabled from the preference check at
			// the top; both must be true. The cloud receives the same bytes just written locally.
			if (cloudSave && cloudSaveEnabled)
			{
				GoogleCloud.Save(data);
			}
		}
		// Flushes PlayerPrefs to disk, which on tvOS includes the Base64 save just stored by
		// Write.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Stores the bytes where Exists and Load look: as Base64 text under "saveData" in PlayerPrefs
	/// on tvOS, otherwise in the save file, replacing any previous one.
	/// </summary>
	public static void Write(byte[] data)
	{
		if (Tools.IsTvOS)
		{
			string value = Convert.ToBase64String(data);
			PlayerPrefs.SetString("saveData", value);
		}
		else
		{
			File.WriteAllBytes(SaveData.GetPath("SaveFile.xii"), data);
		}
	}

	/// <summary>
	/// Removes the stored save from the same platform-specific place Write uses, after which Exists
	/// returns false.
	/// </summary>
	internal static void Delete()
	{
		if (Tools.IsTvOS)
		{
			PlayerPrefs.DeleteKey("saveData");
		}
		else
		{
			File.Delete(SaveData.GetPath("SaveFile.xii"));
		}
	}

	/// <summary>
	/// The same name appears as a literal in Exists, Load, Write and Delete, so renaming the file
	/// means changing those literals too.
	/// </summary>
	public const string SAVE_FILENAME = "SaveFile.xii";

	public const string CLOUD_SAVE_FILENAME = "CloudSaveFile.xii";

	/// <summary>
	/// Field defaults apply only to a freshly constructed object; Load overwrites them with the
	/// stored values.
	/// </summary>
	public bool firstTimePlaying = true;

	public string version;

	public int keyCount;

	public bool undoInfinite;

	public int undoCount;

	public int undoMax;

	public string currentTheme = string.Empty;

	public string currentSkin = string.Empty;

	public int winCounter;

	public int winCounterMax = 1;

	public List<string> stars = new List<string>();

	public List<string> unlocked_skins = new List<string>();

	public Dictionary<string, uint> levels_states = new Dictionary<string, uint>();

	public long startedDate;

	public long lastPlayedDate;

	public long totalTimePlayed;

	public int totalResets;

	public int totalUndos;

	public int totalMoves;

	public int totalBlockMoves;

	/// <summary>
	/// One slot per AnalyticsData enum name, fixed when the object is created; Load fills it by
	/// index.
	/// </summary>
	public long[] analytics = new long[Enum.GetNames(typeof(AnalyticsData)).Length];

	public string currentDoorHack = string.Empty;

	public long firstKeyDate;

	public Dictionary<string, long> doors = new Dictionary<string, long>();

	/// <summary>
	/// ObscuredInt comes from the anti-cheat library and keeps its value in an altered form in
	/// memory. It converts implicitly to and from int when loaded and saved.
	/// </summary>
	public ObscuredInt timeCoinsInfinite;

	public int bitsCount = 50;

	public long randomBitsTimer = -1L;

	public List<string> savedRobots = new List<string>();

	public long currentDoorHackTime;

	public bool settingMusic = true;

	public bool settingSoundFX = true;

	public int reservedBits;

	public int exitWithBits;

	public uint availableTools;

	/// <summary>
	/// Not serialized; only drives the even/odd cloud alternation in Save().
	/// </summary>
	private int saveCounter;
}
