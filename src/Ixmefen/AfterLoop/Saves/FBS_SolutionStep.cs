/*
 * Reads a fixed-size FlatBuffers struct in place from a ByteBuffer: two ints and a byte at offsets
 * 0, 4 and 8.
 */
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
};


}
