/*
 * Reads and writes a FlatBuffers table with four optional fields: an int action, two long dates
 * and a string value. Each reader looks its field up in the vtable and gives 0 or null when the
 * field is absent. The static Add calls must run between StartObject and EndFBS_Timers, which is
 * what CreateFBS_Timers does.
 */
namespace ixmeFen.AfterLoop.Saves
{

using System;
using FlatBuffers;

public sealed class FBS_Timers : Table
{
  public FBS_Timers() {}
  public FBS_Timers __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Vtable offset 4 is slot 0 (4 + 2 × slot), the same index AddAction writes; slots 1 to 3 sit at
  /// offsets 6, 8 and 10.
  /// </summary>
  public int Action { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public long StartedDate { get { int o = __offset(6); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public long FinishDate { get { int o = __offset(8); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  public string Value { get { int o = __offset(10); return o != 0 ? __string(o + bb_pos) : null; } }

  public static Offset<FBS_Timers> CreateFBS_Timers(FlatBufferBuilder builder,
      int action = 0,
      long startedDate = 0,
      long finishDate = 0,
      StringOffset value = default(StringOffset)) {
    // The longs go in first, then the string offset, then the int, which keeps alignment padding
    // small; each slot index, not the call order, fixes where a field is read from.
    builder.StartObject(4);
    FBS_Timers.AddFinishDate(builder, finishDate);
    FBS_Timers.AddStartedDate(builder, startedDate);
    FBS_Timers.AddValue(builder, value);
    FBS_Timers.AddAction(builder, action);
    return FBS_Timers.EndFBS_Timers(builder);
  }

  public static void AddAction(FlatBufferBuilder builder, int action) { builder.AddInt(0, action, 0); }
  public static void AddStartedDate(FlatBufferBuilder builder, long startedDate) { builder.AddLong(1, startedDate, 0); }
  public static void AddFinishDate(FlatBufferBuilder builder, long finishDate) { builder.AddLong(2, finishDate, 0); }
  public static void AddValue(FlatBufferBuilder builder, StringOffset valueOffset) { builder.AddOffset(3, valueOffset.Value, 0); }
  public static Offset<FBS_Timers> EndFBS_Timers(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FBS_Timers>(o);
  }
};


}
