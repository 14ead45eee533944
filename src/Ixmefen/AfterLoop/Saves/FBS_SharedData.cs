/*
 * Reads and writes one save-data record in FlatBuffers format. The read side wraps a ByteBuffer
 * and looks up each field through the table's vtable, returning a fixed default when the field is
 * absent. The static write side adds fields to a FlatBufferBuilder between StartObject and
 * EndObject. Strings, vectors and nested tables must be built first, because the builder cannot
 * open one object inside another, and their offsets are then passed to CreateFBS_SharedData or to
 * the Add methods. FinishFBS_SharedDataBuffer stamps the identifier "ALSF", which
 * FBS_SharedDataBufferHasIdentifier later checks, and GetRootAsFBS_SharedData opens the finished
 * buffer for reading.
 */
namespace ixmeFen.AfterLoop.Saves
{

using System;
using FlatBuffers;

/// <summary>
/// Keeps no data of its own beyond the buffer and table position inherited from Table. Every
/// property reads straight from the bytes, so a read reflects the buffer's current contents, and
/// one instance can be pointed at another table with __init.
/// </summary>
public sealed class FBS_SharedData : Table
{
  public FBS_SharedData() {}
  /// <summary>
  /// Allocates a fresh accessor on each call; in loops, the two-argument overload lets one instance
  /// be reused.
  /// </summary>
  public static FBS_SharedData GetRootAsFBS_SharedData(ByteBuffer _bb) { return GetRootAsFBS_SharedData(_bb, new FBS_SharedData()); }
  /// <summary>
  /// The buffer starts with a 32-bit offset to the root table, counted from the buffer's current
  /// Position. For example, Position 0 holding the value 12 puts the table at byte 12. Whatever
  /// offset is found there is used as is, so an unknown buffer should be checked with
  /// FBS_SharedDataBufferHasIdentifier first.
  /// </summary>
  public static FBS_SharedData GetRootAsFBS_SharedData(ByteBuffer _bb, FBS_SharedData obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  /// <summary>
  /// Compares the four bytes after the root offset with "ALSF". Those bytes are there when the
  /// buffer was finished through FinishFBS_SharedDataBuffer.
  /// </summary>
  public static bool FBS_SharedDataBufferHasIdentifier(ByteBuffer _bb) { return Table.__has_identifier(_bb, "ALSF"); }
  /// <summary>
  /// Sets the table start and buffer, and returns this so the root and nested getters can fill a
  /// caller-supplied instance instead of allocating.
  /// </summary>
  public FBS_SharedData __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Each getter asks __offset for its vtable slot, which is 4 plus twice the field index (Version
  /// is field 0, slot 4). A result of 0 means the field was not written or the vtable is too short
  /// to hold it, and the getter then returns its default. Strings are decoded from the buffer on
  /// each call and are null when absent.
  /// </summary>
  public string Version { get { int o = __offset(4); return o != 0 ? __string(o + bb_pos) : null; } }
  /// <summary>
  /// Bools are stored as one byte; any nonzero byte reads as true, and an absent field reads as
  /// false.
  /// </summary>
  public bool GenuineCheck { get { int o = __offset(6); return o != 0 ? (0 != bb.Get(o + bb_pos)) : false; } }
  /// <summary>
  /// Field 2 at slot 8, read as a 64-bit value; absent gives 0.
  /// </summary>
  public long LastGeniuneCheck { get { int o = __offset(8); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  /// <summary>
  /// Each default here must match the one in the matching Add method. The builder omits a value
  /// equal to its default, so FirstTimePlaying written as true is left out and reads back as true
  /// only because this getter also defaults to true.
  /// </summary>
  public bool FirstTimePlaying { get { int o = __offset(10); return o != 0 ? (0 != bb.Get(o + bb_pos)) : true; } }
  public int KeyCount { get { int o = __offset(12); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public bool UndoInfinite { get { int o = __offset(14); return o != 0 ? (0 != bb.Get(o + bb_pos)) : false; } }
  /// <summary>
  /// UndoCount and UndoMax both default to 3 on read and write, so a buffer with no undo fields
  /// reports 3, not 0.
  /// </summary>
  public int UndoCount { get { int o = __offset(16); return o != 0 ? bb.GetInt(o + bb_pos) : (int)3; } }
  public int UndoMax { get { int o = __offset(18); return o != 0 ? bb.GetInt(o + bb_pos) : (int)3; } }
  public string CurrentTheme { get { int o = __offset(20); return o != 0 ? __string(o + bb_pos) : null; } }
  public string CurrentSkin { get { int o = __offset(22); return o != 0 ? __string(o + bb_pos) : null; } }
  public int WinCounter { get { int o = __offset(24); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// Defaults to 1, the same default AddWinCounterMax uses.
  /// </summary>
  public int WinCounterMax { get { int o = __offset(26); return o != 0 ? bb.GetInt(o + bb_pos) : (int)1; } }
  /// <summary>
  /// Element j is a 4-byte offset to a string, found at the vector's data start plus j*4. j is not
  /// compared with StarsLength, so callers must keep it in range. An absent vector returns null.
  /// </summary>
  public string GetStars(int j) { int o = __offset(28); return o != 0 ? __string(__vector(o) + j * 4) : null; }
  /// <summary>
  /// Returns 0 when the vector is absent, so loops bounded by it read nothing.
  /// </summary>
  public int StarsLength { get { int o = __offset(28); return o != 0 ? __vector_len(o) : 0; } }
  public string GetDoorsIds(int j) { int o = __offset(30); return o != 0 ? __string(__vector(o) + j * 4) : null; }
  public int DoorsIdsLength { get { int o = __offset(30); return o != 0 ? __vector_len(o) : 0; } }
  /// <summary>
  /// Long elements are 8 bytes apart, hence j*8; an absent vector returns 0 for any j.
  /// </summary>
  public long GetDoors(int j) { int o = __offset(32); return o != 0 ? bb.GetLong(__vector(o) + j * 8) : (long)0; }
  public int DoorsLength { get { int o = __offset(32); return o != 0 ? __vector_len(o) : 0; } }
  public long StartedDate { get { int o = __offset(34); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public long LastPlayedDate { get { int o = __offset(36); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public long TotalTimePlayed { get { int o = __offset(38); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  /// <summary>
  /// Allocates a new FBS_CurrentLevel on every access; GetLevelCurrent with a reused object avoids
  /// that.
  /// </summary>
  public FBS_CurrentLevel LevelCurrent { get { return GetLevelCurrent(new FBS_CurrentLevel()); } }
  /// <summary>
  /// The field holds an offset to a nested table, which __indirect follows before __init positions
  /// obj on it. An absent field gives null.
  /// </summary>
  public FBS_CurrentLevel GetLevelCurrent(FBS_CurrentLevel obj) { int o = __offset(40); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public string GetLevelStatesIds(int j) { int o = __offset(42); return o != 0 ? __string(__vector(o) + j * 4) : null; }
  public int LevelStatesIdsLength { get { int o = __offset(42); return o != 0 ? __vector_len(o) : 0; } }
  /// <summary>
  /// Each element is a raw 32-bit unsigned value read at data start plus j*4.
  /// </summary>
  public uint GetLevelStates(int j) { int o = __offset(44); return o != 0 ? bb.GetUint(__vector(o) + j * 4) : (uint)0; }
  public int LevelStatesLength { get { int o = __offset(44); return o != 0 ? __vector_len(o) : 0; } }
  public FBS_LevelData GetLevels(int j) { return GetLevels(new FBS_LevelData(), j); }
  /// <summary>
  /// Each vector element is an offset to an FBS_LevelData table, so the 4-byte entry at data start
  /// plus j*4 is followed with __indirect before obj is positioned there.
  /// </summary>
  public FBS_LevelData GetLevels(FBS_LevelData obj, int j) { int o = __offset(46); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int LevelsLength { get { int o = __offset(46); return o != 0 ? __vector_len(o) : 0; } }
  public int TotalResets { get { int o = __offset(48); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int TotalUndos { get { int o = __offset(50); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int TotalMoves { get { int o = __offset(52); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int TotalBlockMoves { get { int o = __offset(54); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// Slot 58 is field index 27. Index 26 (slot 56) has no getter or Add method in this class, so it
  /// is never written here and is not read, but StartObject(43) still counts it.
  /// </summary>
  public bool SettingMusic { get { int o = __offset(58); return o != 0 ? (0 != bb.Get(o + bb_pos)) : true; } }
  public bool SettingSoundFX { get { int o = __offset(60); return o != 0 ? (0 != bb.Get(o + bb_pos)) : true; } }
  public FBS_Timers GetTimers(int j) { return GetTimers(new FBS_Timers(), j); }
  /// <summary>
  /// Same layout as GetLevels: 4-byte entries, each pointing to an FBS_Timers table.
  /// </summary>
  public FBS_Timers GetTimers(FBS_Timers obj, int j) { int o = __offset(62); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int TimersLength { get { int o = __offset(62); return o != 0 ? __vector_len(o) : 0; } }
  public int BitsCount { get { int o = __offset(64); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// Field 31 at slot 66, read as a 64-bit value.
  /// </summary>
  public long RandomBitsTimer { get { int o = __offset(66); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public string GetSavedRobots(int j) { int o = __offset(68); return o != 0 ? __string(__vector(o) + j * 4) : null; }
  public int SavedRobotsLength { get { int o = __offset(68); return o != 0 ? __vector_len(o) : 0; } }
  public long FirstKeyDate { get { int o = __offset(70); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public string CurrentDoorHack { get { int o = __offset(72); return o != 0 ? __string(o + bb_pos) : null; } }
  public long CurrentDoorHackTime { get { int o = __offset(74); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  /// <summary>
  /// Same 8-byte stride as GetDoors; an absent vector returns 0.
  /// </summary>
  public long GetAnalytics(int j) { int o = __offset(76); return o != 0 ? bb.GetLong(__vector(o) + j * 8) : (long)0; }
  public int AnalyticsLength { get { int o = __offset(76); return o != 0 ? __vector_len(o) : 0; } }
  public int ExitWithBits { get { int o = __offset(78); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// Read as an unsigned 32-bit value at slot 80, which is field index 38.
  /// </summary>
  public uint AvailableTools { get { int o = __offset(80); return o != 0 ? bb.GetUint(o + bb_pos) : (uint)0; } }
  public string GetUnlockedSkins(int j) { int o = __offset(82); return o != 0 ? __string(__vector(o) + j * 4) : null; }
  public int UnlockedSkinsLength { get { int o = __offset(82); return o != 0 ? __vector_len(o) : 0; } }
  public int ReservedBits { get { int o = __offset(84); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int TimeCoinsInfinite { get { int o = __offset(86); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// Last field, index 42 at slot 88. StartObject(43) reserves exactly indices 0 to 42, so adding a
  /// field needs both a larger count there and a new slot.
  /// </summary>
  public int GenuineCounter { get { int o = __offset(88); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  /// <summary>
  /// Fills every field in one call; the string, vector and table offsets must already exist in the
  /// same builder. A default StringOffset or VectorOffset has Value 0, which equals the Add
  /// default, so that field is left out and reads back as null or as length 0.
  /// </summary>
  public static Offset<FBS_SharedData> CreateFBS_SharedData(FlatBufferBuilder builder,
      StringOffset version = default(StringOffset),
      bool genuineCheck = false,
      long lastGeniuneCheck = 0,
      bool firstTimePlaying = true,
      int keyCount = 0,
      bool undoInfinite = false,
      int undoCount = 3,
      int undoMax = 3,
      StringOffset currentTheme = default(StringOffset),
      StringOffset currentSkin = default(StringOffset),
      int winCounter = 0,
      int winCounterMax = 1,
      VectorOffset stars = default(VectorOffset),
      VectorOffset doorsIds = default(VectorOffset),
      VectorOffset doors = default(VectorOffset),
      long startedDate = 0,
      long lastPlayedDate = 0,
      long totalTimePlayed = 0,
      Offset<FBS_CurrentLevel> level_current = default(Offset<FBS_CurrentLevel>),
      VectorOffset level_states_ids = default(VectorOffset),
      VectorOffset level_states = default(VectorOffset),
      VectorOffset levels = default(VectorOffset),
      int totalResets = 0,
      int totalUndos = 0,
      int totalMoves = 0,
      int totalBlockMoves = 0,
      bool settingMusic = true,
      bool settingSoundFX = true,
      VectorOffset timers = default(VectorOffset),
      int bitsCount = 0,
      long randomBitsTimer = 0,
      VectorOffset savedRobots = default(VectorOffset),
      long firstKeyDate = 0,
      StringOffset currentDoorHack = default(StringOffset),
      long currentDoorHackTime = 0,
      VectorOffset analytics = default(VectorOffset),
      int exitWithBits = 0,
      uint availableTools = 0,
      VectorOffset unlocked_skins = default(VectorOffset),
      int reserved_bits = 0,
      int timeCoinsInfinite = 0,
      int genuineCounter = 0) {
    // Must be balanced by EndFBS_SharedData; 43 is the highest field index plus one.
    builder.StartObject(43);
    // Fields are added largest first: 8-byte longs, then 4-byte ints and offsets, then 1-byte
    // bools, which keeps alignment padding inside the table small. The order does not change what
    // the getters read, because each field is found through its vtable slot.
    FBS_SharedData.AddCurrentDoorHackTime(builder, currentDoorHackTime);
    FBS_SharedData.AddFirstKeyDate(builder, firstKeyDate);
    FBS_SharedData.AddRandomBitsTimer(builder, randomBitsTimer);
    FBS_SharedData.AddTotalTimePlayed(builder, totalTimePlayed);
    FBS_SharedData.AddLastPlayedDate(builder, lastPlayedDate);
    FBS_SharedData.AddStartedDate(builder, startedDate);
    FBS_SharedData.AddLastGeniuneCheck(builder, lastGeniuneCheck);
    // The 4-byte scalars and offsets come after the longs.
    FBS_SharedData.AddGenuineCounter(builder, genuineCounter);
    FBS_SharedData.AddTimeCoinsInfinite(builder, timeCoinsInfinite);
    FBS_SharedData.AddReservedBits(builder, reserved_bits);
    FBS_SharedData.AddUnlockedSkins(builder, unlocked_skins);
    FBS_SharedData.AddAvailableTools(builder, availableTools);
    FBS_SharedData.AddExitWithBits(builder, exitWithBits);
    FBS_SharedData.AddAnalytics(builder, analytics);
    FBS_SharedData.AddCurrentDoorHack(builder, currentDoorHack);
    FBS_SharedData.AddSavedRobots(builder, savedRobots);
    FBS_SharedData.AddBitsCount(builder, bitsCount);
    FBS_SharedData.AddTimers(builder, timers);
    FBS_SharedData.AddTotalBlockMoves(builder, totalBlockMoves);
    FBS_SharedData.AddTotalMoves(builder, totalMoves);
    FBS_SharedData.AddTotalUndos(builder, totalUndos);
    FBS_SharedData.AddTotalResets(builder, totalResets);
    FBS_SharedData.AddLevels(builder, levels);
    FBS_SharedData.AddLevelStates(builder, level_states);
    FBS_SharedData.AddLevelStatesIds(builder, level_states_ids);
    FBS_SharedData.AddLevelCurrent(builder, level_current);
    FBS_SharedData.AddDoors(builder, doors);
    FBS_SharedData.AddDoorsIds(builder, doorsIds);
    FBS_SharedData.AddStars(builder, stars);
    FBS_SharedData.AddWinCounterMax(builder, winCounterMax);
    FBS_SharedData.AddWinCounter(builder, winCounter);
    FBS_SharedData.AddCurrentSkin(builder, currentSkin);
    FBS_SharedData.AddCurrentTheme(builder, currentTheme);
    FBS_SharedData.AddUndoMax(builder, undoMax);
    FBS_SharedData.AddUndoCount(builder, undoCount);
    FBS_SharedData.AddKeyCount(builder, keyCount);
    FBS_SharedData.AddVersion(builder, version);
    // Bools go last, as single bytes.
    FBS_SharedData.AddSettingSoundFX(builder, settingSoundFX);
    FBS_SharedData.AddSettingMusic(builder, settingMusic);
    FBS_SharedData.AddUndoInfinite(builder, undoInfinite);
    FBS_SharedData.AddFirstTimePlaying(builder, firstTimePlaying);
    FBS_SharedData.AddGenuineCheck(builder, genuineCheck);
    // EndObject writes the vtable and gives the table's offset, usable as the root or as a nested
    // reference.
    return FBS_SharedData.EndFBS_SharedData(builder);
  }

  /// <summary>
  /// Starts the piecewise path. After this, call any Add methods and close with EndFBS_SharedData;
  /// no other object, string or vector may be started in between.
  /// </summary>
  public static void StartFBS_SharedData(FlatBufferBuilder builder) { builder.StartObject(43); }
  /// <summary>
  /// In each builder Add call, the first argument is the field index and the last is the default. A
  /// value equal to the default is not stored unless the builder is set to force defaults.
  /// </summary>
  public static void AddVersion(FlatBufferBuilder builder, StringOffset versionOffset) { builder.AddOffset(0, versionOffset.Value, 0); }
  public static void AddGenuineCheck(FlatBufferBuilder builder, bool genuineCheck) { builder.AddBool(1, genuineCheck, false); }
  public static void AddLastGeniuneCheck(FlatBufferBuilder builder, long lastGeniuneCheck) { builder.AddLong(2, lastGeniuneCheck, 0); }
  public static void AddFirstTimePlaying(FlatBufferBuilder builder, bool firstTimePlaying) { builder.AddBool(3, firstTimePlaying, true); }
  public static void AddKeyCount(FlatBufferBuilder builder, int keyCount) { builder.AddInt(4, keyCount, 0); }
  public static void AddUndoInfinite(FlatBufferBuilder builder, bool undoInfinite) { builder.AddBool(5, undoInfinite, false); }
  public static void AddUndoCount(FlatBufferBuilder builder, int undoCount) { builder.AddInt(6, undoCount, 3); }
  public static void AddUndoMax(FlatBufferBuilder builder, int undoMax) { builder.AddInt(7, undoMax, 3); }
  public static void AddCurrentTheme(FlatBufferBuilder builder, StringOffset currentThemeOffset) { builder.AddOffset(8, currentThemeOffset.Value, 0); }
  public static void AddCurrentSkin(FlatBufferBuilder builder, StringOffset currentSkinOffset) { builder.AddOffset(9, currentSkinOffset.Value, 0); }
  public static void AddWinCounter(FlatBufferBuilder builder, int winCounter) { builder.AddInt(10, winCounter, 0); }
  public static void AddWinCounterMax(FlatBufferBuilder builder, int winCounterMax) { builder.AddInt(11, winCounterMax, 1); }
  public static void AddStars(FlatBufferBuilder builder, VectorOffset starsOffset) { builder.AddOffset(12, starsOffset.Value, 0); }
  /// <summary>
  /// The builder writes back to front, so elements are added from the last down to the first, and
  /// the finished vector then reads in the original order. Each element takes 4 bytes with 4-byte
  /// alignment; an empty array gives a vector of length 0, not an absent field.
  /// </summary>
  public static VectorOffset CreateStarsVector(FlatBufferBuilder builder, StringOffset[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  /// <summary>
  /// Manual alternative: after this, add numElems offsets in reverse order, then call
  /// builder.EndVector to get the VectorOffset for AddStars.
  /// </summary>
  public static void StartStarsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddDoorsIds(FlatBufferBuilder builder, VectorOffset doorsIdsOffset) { builder.AddOffset(13, doorsIdsOffset.Value, 0); }
  public static VectorOffset CreateDoorsIdsVector(FlatBufferBuilder builder, StringOffset[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartDoorsIdsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddDoors(FlatBufferBuilder builder, VectorOffset doorsOffset) { builder.AddOffset(14, doorsOffset.Value, 0); }
  /// <summary>
  /// Longs use 8-byte elements and 8-byte alignment, matching the j*8 stride in GetDoors.
  /// </summary>
  public static VectorOffset CreateDoorsVector(FlatBufferBuilder builder, long[] data) { builder.StartVector(8, data.Length, 8); for (int i = data.Length - 1; i >= 0; i--) builder.AddLong(data[i]); return builder.EndVector(); }
  public static void StartDoorsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(8, numElems, 8); }
  public static void AddStartedDate(FlatBufferBuilder builder, long startedDate) { builder.AddLong(15, startedDate, 0); }
  public static void AddLastPlayedDate(FlatBufferBuilder builder, long lastPlayedDate) { builder.AddLong(16, lastPlayedDate, 0); }
  public static void AddTotalTimePlayed(FlatBufferBuilder builder, long totalTimePlayed) { builder.AddLong(17, totalTimePlayed, 0); }
  /// <summary>
  /// The FBS_CurrentLevel table must be ended before StartFBS_SharedData is called.
  /// </summary>
  public static void AddLevelCurrent(FlatBufferBuilder builder, Offset<FBS_CurrentLevel> levelCurrentOffset) { builder.AddOffset(18, levelCurrentOffset.Value, 0); }
  public static void AddLevelStatesIds(FlatBufferBuilder builder, VectorOffset levelStatesIdsOffset) { builder.AddOffset(19, levelStatesIdsOffset.Value, 0); }
  public static VectorOffset CreateLevelStatesIdsVector(FlatBufferBuilder builder, StringOffset[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartLevelStatesIdsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddLevelStates(FlatBufferBuilder builder, VectorOffset levelStatesOffset) { builder.AddOffset(20, levelStatesOffset.Value, 0); }
  /// <summary>
  /// uint elements are stored inline, 4 bytes each, matching GetLevelStates.
  /// </summary>
  public static VectorOffset CreateLevelStatesVector(FlatBufferBuilder builder, uint[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddUint(data[i]); return builder.EndVector(); }
  public static void StartLevelStatesVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddLevels(FlatBufferBuilder builder, VectorOffset levelsOffset) { builder.AddOffset(21, levelsOffset.Value, 0); }
  /// <summary>
  /// Each FBS_LevelData table must already be closed with its own End call; only the tables'
  /// offsets go into the vector.
  /// </summary>
  public static VectorOffset CreateLevelsVector(FlatBufferBuilder builder, Offset<FBS_LevelData>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartLevelsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddTotalResets(FlatBufferBuilder builder, int totalResets) { builder.AddInt(22, totalResets, 0); }
  public static void AddTotalUndos(FlatBufferBuilder builder, int totalUndos) { builder.AddInt(23, totalUndos, 0); }
  public static void AddTotalMoves(FlatBufferBuilder builder, int totalMoves) { builder.AddInt(24, totalMoves, 0); }
  public static void AddTotalBlockMoves(FlatBufferBuilder builder, int totalBlockMoves) { builder.AddInt(25, totalBlockMoves, 0); }
  /// <summary>
  /// Index 27; nothing in this class writes index 26.
  /// </summary>
  public static void AddSettingMusic(FlatBufferBuilder builder, bool settingMusic) { builder.AddBool(27, settingMusic, true); }
  public static void AddSettingSoundFX(FlatBufferBuilder builder, bool settingSoundFX) { builder.AddBool(28, settingSoundFX, true); }
  public static void AddTimers(FlatBufferBuilder builder, VectorOffset timersOffset) { builder.AddOffset(29, timersOffset.Value, 0); }
  public static VectorOffset CreateTimersVector(FlatBufferBuilder builder, Offset<FBS_Timers>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartTimersVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddBitsCount(FlatBufferBuilder builder, int bitsCount) { builder.AddInt(30, bitsCount, 0); }
  public static void AddRandomBitsTimer(FlatBufferBuilder builder, long randomBitsTimer) { builder.AddLong(31, randomBitsTimer, 0); }
  public static void AddSavedRobots(FlatBufferBuilder builder, VectorOffset savedRobotsOffset) { builder.AddOffset(32, savedRobotsOffset.Value, 0); }
  public static VectorOffset CreateSavedRobotsVector(FlatBufferBuilder builder, StringOffset[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartSavedRobotsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddFirstKeyDate(FlatBufferBuilder builder, long firstKeyDate) { builder.AddLong(33, firstKeyDate, 0); }
  public static void AddCurrentDoorHack(FlatBufferBuilder builder, StringOffset currentDoorHackOffset) { builder.AddOffset(34, currentDoorHackOffset.Value, 0); }
  public static void AddCurrentDoorHackTime(FlatBufferBuilder builder, long currentDoorHackTime) { builder.AddLong(35, currentDoorHackTime, 0); }
  public static void AddAnalytics(FlatBufferBuilder builder, VectorOffset analyticsOffset) { builder.AddOffset(36, analyticsOffset.Value, 0); }
  /// <summary>
  /// Same layout as CreateDoorsVector: 8-byte longs added from last to first.
  /// </summary>
  public static VectorOffset CreateAnalyticsVector(FlatBufferBuilder builder, long[] data) { builder.StartVector(8, data.Length, 8); for (int i = data.Length - 1; i >= 0; i--) builder.AddLong(data[i]); return builder.EndVector(); }
  public static void StartAnalyticsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(8, numElems, 8); }
  public static void AddExitWithBits(FlatBufferBuilder builder, int exitWithBits) { builder.AddInt(37, exitWithBits, 0); }
  public static void AddAvailableTools(FlatBufferBuilder builder, uint availableTools) { builder.AddUint(38, availableTools, 0); }
  public static void AddUnlockedSkins(FlatBufferBuilder builder, VectorOffset unlockedSkinsOffset) { builder.AddOffset(39, unlockedSkinsOffset.Value, 0); }
  /// <summary>
  /// String offsets, added in reverse like the other string vectors.
  /// </summary>
  public static VectorOffset CreateUnlockedSkinsVector(FlatBufferBuilder builder, StringOffset[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartUnlockedSkinsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddReservedBits(FlatBufferBuilder builder, int reservedBits) { builder.AddInt(40, reservedBits, 0); }
  public static void AddTimeCoinsInfinite(FlatBufferBuilder builder, int timeCoinsInfinite) { builder.AddInt(41, timeCoinsInfinite, 0); }
  public static void AddGenuineCounter(FlatBufferBuilder builder, int genuineCounter) { builder.AddInt(42, genuineCounter, 0); }
  /// <summary>
  /// Wraps the raw offset from EndObject in a typed Offset, so it can only be passed where an
  /// FBS_SharedData offset is expected.
  /// </summary>
  public static Offset<FBS_SharedData> EndFBS_SharedData(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FBS_SharedData>(o);
  }
  /// <summary>
  /// Writes the root offset and the "ALSF" identifier in front of the data. After this, the
  /// builder's DataBuffer holds the finished record, which GetRootAsFBS_SharedData can read.
  /// </summary>
  public static void FinishFBS_SharedDataBuffer(FlatBufferBuilder builder, Offset<FBS_SharedData> offset) { builder.Finish(offset.Value, "ALSF"); }
};


}
