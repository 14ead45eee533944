/*
 * Reads and writes a FlatBuffers table of three ints, an id with an x, y position, and
 * FBS_CurrentLevel keeps a vector of them. Each getter looks up its vtable slot and returns 0 when
 * the field is absent, and the writer leaves out any value equal to 0, because AddInt skips a
 * value that matches its default.
 */
namespace ixmeFen.AfterLoop.Saves
{

using System;
using FlatBuffers;

public sealed class FBS_BlockPos : Table
{
  public FBS_BlockPos() {}
  public FBS_BlockPos __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int Id { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int X { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int Y { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  /// <summary>
  /// The slot index in each Add call, not the order of the calls, decides where each value lands.
  /// </summary>
  public static Offset<FBS_BlockPos> CreateFBS_BlockPos(FlatBufferBuilder builder,
      int id = 0,
      int x = 0,
      int y = 0) {
    builder.StartObject(3);
    FBS_BlockPos.AddY(builder, y);
    FBS_BlockPos.AddX(builder, x);
    FBS_BlockPos.AddId(builder, id);
    return FBS_BlockPos.EndFBS_BlockPos(builder);
  }

  public static void AddId(FlatBufferBuilder builder, int id) { builder.AddInt(0, id, 0); }
  public static void AddX(FlatBufferBuilder builder, int x) { builder.AddInt(1, x, 0); }
  public static void AddY(FlatBufferBuilder builder, int y) { builder.AddInt(2, y, 0); }
  public static Offset<FBS_BlockPos> EndFBS_BlockPos(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FBS_BlockPos>(o);
  }
};


}
