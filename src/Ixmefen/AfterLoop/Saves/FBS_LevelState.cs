/*
 * Reads and writes one saved level state as a FlatBuffers table with five optional fields: a hash
 * code, a byte heatmap, a blocked-state flag, a list of blocked-state words and a list of 12-byte
 * solution steps. Readers attach to a buffer through GetRootAsFBS_LevelState or __init, and each
 * accessor returns a default value when its field is absent. Writers must build every vector
 * before StartObject, then add the fields, then call EndFBS_LevelState.
 */
using System;
using FlatBuffers;

namespace ixmeFen.AfterLoop.Saves
{
// This class has been changed from the original auto-generated output
// 1. Sealed
public sealed class FBS_LevelState : Table {
  public static FBS_LevelState GetRootAsFBS_LevelState(ByteBuffer _bb) { return GetRootAsFBS_LevelState(_bb, new FBS_LevelState()); }
  /// <summary>
  /// The buffer's first int at Position is a relative offset to the table, so a value of 16 at
  /// position 0 puts the table at 16.
  /// </summary>
  public static FBS_LevelState GetRootAsFBS_LevelState(ByteBuffer _bb, FBS_LevelState obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FBS_LevelState() { }
  public FBS_LevelState __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }
  /// <summary>
  /// __offset(4 + 2n) looks up field n's vtable slot and gives 0 when that field was never written.
  /// </summary>
  public uint HashCode { get { int o = __offset(4); return o != 0 ? bb.GetUint(o + bb_pos) : (uint)0; } }
  /// <summary>
  /// j is not range-checked here, so callers keep it below HeatmapLength.
  /// </summary>
  public byte GetHeatmap(int j) { int o = __offset(6); return o != 0 ? bb.Get(__vector(o) + j * 1) : (byte)0; }
  public int HeatmapLength { get { int o = __offset(6); return o != 0 ? __vector_len(o) : 0; } }
  public bool BlockedStateIgnored { get { int o = __offset(8); return o != 0 ? 0!=bb.Get(o + bb_pos) : false; } }
  public uint GetBlockedStates(int j) { int o = __offset(10); return o != 0 ? bb.GetUint(__vector(o) + j * 4) : (uint)0; }
  public int BlockedStatesLength { get { int o = __offset(10); return o != 0 ? __vector_len(o) : 0; } }
  public FBS_SolutionStep GetSolutions(int j) { return GetSolutions(new FBS_SolutionStep(), j); }
  /// <summary>
  /// Solution steps are stored inline at 12 bytes each, so step j sits at vector start + 12j;
  /// passing obj lets callers reuse one wrapper.
  /// </summary>
  public FBS_SolutionStep GetSolutions(FBS_SolutionStep obj, int j) { int o = __offset(12); return o != 0 ? obj.__init(__vector(o) + j * 12, bb) : null; }
  public int SolutionsLength { get { int o = __offset(12); return o != 0 ? __vector_len(o) : 0; } }

  public static Offset<FBS_LevelState> CreateFBS_LevelState(FlatBufferBuilder builder,
      uint hashCode = 0,
      VectorOffset heatmap = default(VectorOffset),
      bool blockedStateIgnored = false,
      VectorOffset blockedStates = default(VectorOffset),
      VectorOffset solutions = default(VectorOffset)) {
    builder.StartObject(5);
    // Offsets go in first and the bool goes in last, so wider fields come before narrower ones.
    AddSolutions(builder, solutions);
    AddBlockedStates(builder, blockedStates);
    AddHeatmap(builder, heatmap);
    AddHashCode(builder, hashCode);
    AddBlockedStateIgnored(builder, blockedStateIgnored);
    return EndFBS_LevelState(builder);
  }

  public static void StartFBS_LevelState(FlatBufferBuilder builder) { builder.StartObject(5); }
  public static void AddHashCode(FlatBufferBuilder builder, uint hashCode) { builder.AddUint(0, hashCode, 0); }
  public static void AddHeatmap(FlatBufferBuilder builder, VectorOffset heatmapOffset) { builder.AddOffset(1, heatmapOffset.Value, 0); }
  /// <summary>
  /// The builder writes from back to front, so the loop runs in reverse to leave data[0] first.
  /// </summary>
  public static VectorOffset CreateHeatmapVector(FlatBufferBuilder builder, byte[] data) { builder.StartVector(1, data.Length, 1); for (int i = data.Length - 1; i >= 0; i--) builder.AddByte(data[i]); return builder.EndVector(); }
  public static void StartHeatmapVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(1, numElems, 1); }
  public static void AddBlockedStateIgnored(FlatBufferBuilder builder, bool blockedStateIgnored) { builder.AddBool(2, blockedStateIgnored, false); }
  public static void AddBlockedStates(FlatBufferBuilder builder, VectorOffset blockedStatesOffset) { builder.AddOffset(3, blockedStatesOffset.Value, 0); }
  public static VectorOffset CreateBlockedStatesVector(FlatBufferBuilder builder, uint[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddUint(data[i]); return builder.EndVector(); }
  public static void StartBlockedStatesVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddSolutions(FlatBufferBuilder builder, VectorOffset solutionsOffset) { builder.AddOffset(4, solutionsOffset.Value, 0); }
  /// <summary>
  /// Each step is 12 bytes with 4-byte alignment; the caller adds the structs in reverse and then
  /// calls EndVector.
  /// </summary>
  public static void StartSolutionsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(12, numElems, 4); }
  public static Offset<FBS_LevelState> EndFBS_LevelState(FlatBufferBuilder builder) {
    // EndObject writes the vtable and returns the table's offset within the builder.
    int o = builder.EndObject();
    return new Offset<FBS_LevelState>(o);
  }
}
}
