/*
 * Reads and writes the FlatBuffers table for one undo step: a position, a one-byte direction and
 * an int vector of blocks, and FBS_CurrentLevel keeps these in its undo vector. Absent fields read
 * 0 and an absent vector has length 0.
 */
namespace ixmeFen.AfterLoop.Saves
{

using System;
using FlatBuffers;

public sealed class FBS_MoveHistory : Table
{
  public FBS_MoveHistory() {}
  public FBS_MoveHistory __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int PosX { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int PosY { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public byte Dir { get { int o = __offset(8); return o != 0 ? bb.Get(o + bb_pos) : (byte)0; } }
  /// <summary>
  /// The ints sit inline at the vector start plus j * 4, and j must be below BlocksLength.
  /// </summary>
  public int GetBlocks(int j) { int o = __offset(10); return o != 0 ? bb.GetInt(__vector(o) + j * 4) : (int)0; }
  public int BlocksLength { get { int o = __offset(10); return o != 0 ? __vector_len(o) : 0; } }

  /// <summary>
  /// blocks must be built with StartBlocksVector before this call; if it is left at its default the
  /// field is omitted and BlocksLength reads 0.
  /// </summary>
  public static Offset<FBS_MoveHistory> CreateFBS_MoveHistory(FlatBufferBuilder builder,
      int posX = 0,
      int posY = 0,
      byte dir = 0,
      VectorOffset blocks = default(VectorOffset)) {
    builder.StartObject(4);
    FBS_MoveHistory.AddBlocks(builder, blocks);
    FBS_MoveHistory.AddPosY(builder, posY);
    FBS_MoveHistory.AddPosX(builder, posX);
    FBS_MoveHistory.AddDir(builder, dir);
    return FBS_MoveHistory.EndFBS_MoveHistory(builder);
  }

  public static void AddPosX(FlatBufferBuilder builder, int posX) { builder.AddInt(0, posX, 0); }
  public static void AddPosY(FlatBufferBuilder builder, int posY) { builder.AddInt(1, posY, 0); }
  public static void AddDir(FlatBufferBuilder builder, byte dir) { builder.AddByte(2, dir, 0); }
  public static void AddBlocks(FlatBufferBuilder builder, VectorOffset blocksOffset) { builder.AddOffset(3, blocksOffset.Value, 0); }
  /// <summary>
  /// Add the ints last to first, then call EndVector, and do all of this before starting the table.
  /// </summary>
  public static void StartBlocksVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static Offset<FBS_MoveHistory> EndFBS_MoveHistory(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FBS_MoveHistory>(o);
  }
};


}
