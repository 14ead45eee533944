// Stand-in for FlatBuffers (old C# API): FlatBufferBuilder, forwarding to Google.FlatBuffers.FlatBufferBuilder.
using G = Google.FlatBuffers;

namespace FlatBuffers
{
	public class FlatBufferBuilder
	{
		private readonly G.FlatBufferBuilder b;

		public FlatBufferBuilder(int initialSize) { b = new G.FlatBufferBuilder(initialSize); }

		public int Offset { get { return b.Offset; } }
		public ByteBuffer DataBuffer { get { return new ByteBuffer(b.DataBuffer); } }

		public StringOffset CreateString(string s) { return new StringOffset(b.CreateString(s).Value); }
		public void StartVector(int elemSize, int count, int alignment) { b.StartVector(elemSize, count, alignment); }
		public VectorOffset EndVector() { return new VectorOffset(b.EndVector().Value); }
		public void StartObject(int numFields) { b.StartTable(numFields); }
		public int EndObject() { return b.EndTable(); }

		public void AddByte(byte x) { b.AddByte(x); }
		public void AddInt(int x) { b.AddInt(x); }
		public void AddUint(uint x) { b.AddUint(x); }
		public void AddLong(long x) { b.AddLong(x); }
		public void AddOffset(int off) { b.AddOffset(off); }

		public void AddBool(int o, bool x, bool d) { b.AddBool(o, x, d); }
		public void AddByte(int o, byte x, int d) { b.AddByte(o, x, (byte)d); }
		public void AddInt(int o, int x, int d) { b.AddInt(o, x, d); }
		public void AddUint(int o, uint x, uint d) { b.AddUint(o, x, d); }
		public void AddLong(int o, long x, long d) { b.AddLong(o, x, d); }
		public void AddFloat(int o, float x, double d) { b.AddFloat(o, x, d); }
		public void AddOffset(int o, int x, int d) { b.AddOffset(o, x, d); }

		public void Finish(int rootTable, string fileIdentifier) { b.Finish(rootTable, fileIdentifier); }
	}
}
