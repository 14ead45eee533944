namespace ixmeFen.AfterLoop.Saves
{

using System;
using FlatBuffers;

public sealed class FBS_SolutionStep : Struct
{
  public FBS_SolutionStep() {}
  public FBS_SolutionStep __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int X { get { return bb.GetInt(bb_pos + 0); } }
  public int Y { get { return bb.GetInt(bb_pos + 4); } }
  public byte Dir { get { return bb.Get(bb_pos + 8); } }

  // 12 bytes: X at 0, Y at 4, Dir at 8, then 3 bytes of padding; written back to front.
  public static Offset<FBS_SolutionStep> CreateFBS_SolutionStep(FlatBufferBuilder builder, int X, int Y, byte Dir) {
    builder.AddByte(0);
    builder.AddByte(0);
    builder.AddByte(0);
    builder.AddByte(Dir);
    builder.AddInt(Y);
    builder.AddInt(X);
    return new Offset<FBS_SolutionStep>(builder.Offset);
  }
};


}
