/*
 * Reads and writes the FlatBuffers table for the level in progress: its uid, player position,
 * block positions, counters, game-mode state and undo history. Readers wrap a buffer position with
 * __init, and each getter resolves its field through the vtable and falls back to a default when
 * the field is absent. Writers must build the strings and the three vectors first, then call
 * StartFBS_CurrentLevel, the Add methods and EndFBS_CurrentLevel in that order, because
 * FlatBuffers cannot start a nested object inside an open table.
 */
namespace ixmeFen.AfterLoop.Saves
{

using System;
using FlatBuffers;

public sealed class FBS_CurrentLevel : Table
{
  public FBS_CurrentLevel() {}
  public FBS_CurrentLevel __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public string Uid { get { int o = __offset(4); return o != 0 ? __string(o + bb_pos) : null; } }
  /// <summary>
  /// An absent field reads true, not false: a buffer written with freshStart true stores nothing
  /// here, and the read still gives true.
  /// </summary>
  public bool FreshStart { get { int o = __offset(6); return o != 0 ? (0 != bb.Get(o + bb_pos)) : true; } }
  public int PlayerPositionX { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int PlayerPositionY { get { int o = __offset(10); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public FBS_BlockPos GetBlocks(int j) { return GetBlocks(new FBS_BlockPos(), j); }
  /// <summary>
  /// Each element is a 4-byte offset, and __indirect follows it to the FBS_BlockPos table. obj is
  /// reused so a loop need not allocate; j is not checked and must be below BlocksLength.
  /// </summary>
  public FBS_BlockPos GetBlocks(FBS_BlockPos obj, int j) { int o = __offset(12); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int BlocksLength { get { int o = __offset(12); return o != 0 ? __vector_len(o) : 0; } }
  public bool LevelSeletor { get { int o = __offset(14); return o != 0 ? (0 != bb.Get(o + bb_pos)) : false; } }
  public string LastLevel { get { int o = __offset(16); return o != 0 ? __string(o + bb_pos) : null; } }
  public string NextLevel { get { int o = __offset(18); return o != 0 ? __string(o + bb_pos) : null; } }
  public int MoveCount { get { int o = __offset(20); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int BlockMoveCount { get { int o = __offset(22); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int UndoCount { get { int o = __offset(24); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int ResetCount { get { int o = __offset(26); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public byte GameMode { get { int o = __offset(28); return o != 0 ? bb.Get(o + bb_pos) : (byte)0; } }
  public float GameModeTimer { get { int o = __offset(30); return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0.0f; } }
  /// <summary>
  /// The ints are stored inline, so element j sits at the vector start plus j * 4; an absent vector
  /// reads 0 for any j.
  /// </summary>
  public int GetGameModeCollects(int j) { int o = __offset(32); return o != 0 ? bb.GetInt(__vector(o) + j * 4) : (int)0; }
  public int GameModeCollectsLength { get { int o = __offset(32); return o != 0 ? __vector_len(o) : 0; } }
  public FBS_MoveHistory GetUndos(int j) { return GetUndos(new FBS_MoveHistory(), j); }
  public FBS_MoveHistory GetUndos(FBS_MoveHistory obj, int j) { int o = __offset(34); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int UndosLength { get { int o = __offset(34); return o != 0 ? __vector_len(o) : 0; } }
  public bool Blocked { get { int o = __offset(36); return o != 0 ? (0 != bb.Get(o + bb_pos)) : false; } }
  public float Timer { get { int o = __offset(38); return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0.0f; } }
  /// <summary>
  /// The default is -1, so a buffer without this field reads -1 and writing -1 stores nothing.
  /// </summary>
  public int BlockedHistoryPos { get { int o = __offset(40); return o != 0 ? bb.GetInt(o + bb_pos) : (int)-1; } }
  public int BlockedCount { get { int o = __offset(42); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public uint HashCode { get { int o = __offset(44); return o != 0 ? bb.GetUint(o + bb_pos) : (uint)0; } }

  /// <summary>
  /// 21 is the field count; slot n maps to vtable offset 4 + 2n, so HashCode in slot 20 is read at
  /// offset 44.
  /// </summary>
  public static void StartFBS_CurrentLevel(FlatBufferBuilder builder) { builder.StartObject(21); }
  /// <summary>
  /// A default(StringOffset) has value 0, which equals the default, so the field is left out and
  /// Uid reads null.
  /// </summary>
  public static void AddUid(FlatBufferBuilder builder, StringOffset uidOffset) { builder.AddOffset(0, uidOffset.Value, 0); }
  public static void AddFreshStart(FlatBufferBuilder builder, bool freshStart) { builder.AddBool(1, freshStart, true); }
  public static void AddPlayerPositionX(FlatBufferBuilder builder, int playerPositionX) { builder.AddInt(2, playerPositionX, 0); }
  public static void AddPlayerPositionY(FlatBufferBuilder builder, int playerPositionY) { builder.AddInt(3, playerPositionY, 0); }
  public static void AddBlocks(FlatBufferBuilder builder, VectorOffset blocksOffset) { builder.AddOffset(4, blocksOffset.Value, 0); }
  /// <summary>
  /// The elements are 4-byte table offsets with 4-byte alignment. After this call, add them last to
  /// first, because the builder writes back to front, then close the vector with EndVector and pass
  /// the result to AddBlocks.
  /// </summary>
  public static void StartBlocksVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddLevelSeletor(FlatBufferBuilder builder, bool levelSeletor) { builder.AddBool(5, levelSeletor, false); }
  public static void AddLastLevel(FlatBufferBuilder builder, StringOffset lastLevelOffset) { builder.AddOffset(6, lastLevelOffset.Value, 0); }
  public static void AddNextLevel(FlatBufferBuilder builder, StringOffset nextLevelOffset) { builder.AddOffset(7, nextLevelOffset.Value, 0); }
  public static void AddMoveCount(FlatBufferBuilder builder, int moveCount) { builder.AddInt(8, moveCount, 0); }
  public static void AddBlockMoveCount(FlatBufferBuilder builder, int blockMoveCount) { builder.AddInt(9, blockMoveCount, 0); }
  public static void AddUndoCount(FlatBufferBuilder builder, int undoCount) { builder.AddInt(10, undoCount, 0); }
  public static void AddResetCount(FlatBufferBuilder builder, int resetCount) { builder.AddInt(11, resetCount, 0); }
  public static void AddGameMode(FlatBufferBuilder builder, byte gameMode) { builder.AddByte(12, gameMode, 0); }
  public static void AddGameModeTimer(FlatBufferBuilder builder, float gameModeTimer) { builder.AddFloat(13, gameModeTimer, 0.0f); }
  public static void AddGameModeCollects(FlatBufferBuilder builder, VectorOffset gameModeCollectsOffset) { builder.AddOffset(14, gameModeCollectsOffset.Value, 0); }
  public static void StartGameModeCollectsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddUndos(FlatBufferBuilder builder, VectorOffset undosOffset) { builder.AddOffset(15, undosOffset.Value, 0); }
  public static void StartUndosVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddBlocked(FlatBufferBuilder builder, bool blocked) { builder.AddBool(16, blocked, false); }
  public static void AddTimer(FlatBufferBuilder builder, float timer) { builder.AddFloat(17, timer, 0.0f); }
  public static void AddBlockedHistoryPos(FlatBufferBuilder builder, int blockedHistoryPos) { builder.AddInt(18, blockedHistoryPos, -1); }
  public static void AddBlockedCount(FlatBufferBuilder builder, int blockedCount) { builder.AddInt(19, blockedCount, 0); }
  public static void AddHashCode(FlatBufferBuilder builder, uint hashCode) { builder.AddUint(20, hashCode, 0); }
  /// <summary>
  /// EndObject writes the vtable and returns the table's position, wrapped so it can be stored in a
  /// vector or used as a root.
  /// </summary>
  public static Offset<FBS_CurrentLevel> EndFBS_CurrentLevel(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FBS_CurrentLevel>(o);
  }
};


}
