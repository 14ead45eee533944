// Stand-in for FlatBuffers (old C# API): offset handles, same numbers as Google.FlatBuffers uses.
namespace FlatBuffers
{
	public struct Offset<T>
	{
		public int Value;
		public Offset(int value) { Value = value; }
	}

	public struct StringOffset
	{
		public int Value;
		public StringOffset(int value) { Value = value; }
	}

	public struct VectorOffset
	{
		public int Value;
		public VectorOffset(int value) { Value = value; }
	}
}
