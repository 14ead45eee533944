/*
 * Reads and writes the FlatBuffers table of one level's saved record: uid, finished flag, play,
 * move, undo, reset and blocked counters, three long dates, game-mode figures and the fastest
 * time. Each getter resolves its slot through the vtable and gives null for an absent uid and 0,
 * false or 0.0 for the rest. To write, create the uid string first, then call StartFBS_LevelData,
 * any Add methods and EndFBS_LevelData. The Add calls can come in any order because each one
 * carries its slot index.
 */
namespace ixmeFen.AfterLoop.Saves
{

using System;
using FlatBuffers;

public sealed class FBS_LevelData : Table
{
  public FBS_LevelData() {}
  public FBS_LevelData __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// This is null when the field is absent, which includes the case where AddUid was given a zero
  /// StringOffset.
  /// </summary>
  public string Uid { get { int o = __offset(4); return o != 0 ? __string(o + bb_pos) : null; } }
  public bool Finished { get { int o = __offset(6); return o != 0 ? (0 != bb.Get(o + bb_pos)) : false; } }
  public int PlayCount { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int MoveCount { get { int o = __offset(10); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int BlockMoveCount { get { int o = __offset(12); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int UndoCount { get { int o = __offset(14); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int ResetCount { get { int o = __offset(16); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// The three dates are stored and returned as raw longs with no conversion in this class.
  /// </summary>
  public long StartedDate { get { int o = __offset(18); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public long LastPlayedDate { get { int o = __offset(20); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public long FinishDate { get { int o = __offset(22); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public int GameModeMoveCount { get { int o = __offset(24); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public float GameModeCollected { get { int o = __offset(26); return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0.0f; } }
  public float GameModeTimer { get { int o = __offset(28); return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0.0f; } }
  public float FastestTime { get { int o = __offset(30); return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0.0f; } }
  public int BlockedCount { get { int o = __offset(32); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  /// <summary>
  /// There are 15 fields; slot n is read at vtable offset 4 + 2n, so BlockedCount in slot 14 sits
  /// at offset 32.
  /// </summary>
  public static void StartFBS_LevelData(FlatBufferBuilder builder) { builder.StartObject(15); }
  public static void AddUid(FlatBufferBuilder builder, StringOffset uidOffset) { builder.AddOffset(0, uidOffset.Value, 0); }
  /// <summary>
  /// A value equal to its default (false here, 0 or 0.0 for the numbers) is not written unless the
  /// builder forces defaults, and it reads back the same from the missing field.
  /// </summary>
  public static void AddFinished(FlatBufferBuilder builder, bool finished) { builder.AddBool(1, finished, false); }
  public static void AddPlayCount(FlatBufferBuilder builder, int playCount) { builder.AddInt(2, playCount, 0); }
  public static void AddMoveCount(FlatBufferBuilder builder, int moveCount) { builder.AddInt(3, moveCount, 0); }
  public static void AddBlockMoveCount(FlatBufferBuilder builder, int blockMoveCount) { builder.AddInt(4, blockMoveCount, 0); }
  public static void AddUndoCount(FlatBufferBuilder builder, int undoCount) { builder.AddInt(5, undoCount, 0); }
  public static void AddResetCount(FlatBufferBuilder builder, int resetCount) { builder.AddInt(6, resetCount, 0); }
  public static void AddStartedDate(FlatBufferBuilder builder, long startedDate) { builder.AddLong(7, startedDate, 0); }
  public static void AddLastPlayedDate(FlatBufferBuilder builder, long lastPlayedDate) { builder.AddLong(8, lastPlayedDate, 0); }
  public static void AddFinishDate(FlatBufferBuilder builder, long finishDate) { builder.AddLong(9, finishDate, 0); }
  public static void AddGameModeMoveCount(FlatBufferBuilder builder, int gameModeMoveCount) { builder.AddInt(10, gameModeMoveCount, 0); }
  public static void AddGameModeCollected(FlatBufferBuilder builder, float gameModeCollected) { builder.AddFloat(11, gameModeCollected, 0.0f); }
  public static void AddGameModeTimer(FlatBufferBuilder builder, float gameModeTimer) { builder.AddFloat(12, gameModeTimer, 0.0f); }
  public static void AddFastestTime(FlatBufferBuilder builder, float fastestTime) { builder.AddFloat(13, fastestTime, 0.0f); }
  public static void AddBlockedCount(FlatBufferBuilder builder, int blockedCount) { builder.AddInt(14, blockedCount, 0); }
  /// <summary>
  /// Returns the finished table's position for storing in a vector or as a buffer root; nothing
  /// more can be added to this table after this call.
  /// </summary>
  public static Offset<FBS_LevelData> EndFBS_LevelData(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FBS_LevelData>(o);
  }
};


}
