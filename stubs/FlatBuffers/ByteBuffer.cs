// Stand-in for FlatBuffers (old C# API): ByteBuffer, a thin wrapper over Google.FlatBuffers.ByteBuffer.
using G = Google.FlatBuffers;

namespace FlatBuffers
{
	public class ByteBuffer
	{
		internal readonly G.ByteBuffer inner;
		private readonly byte[] data;

		public ByteBuffer(byte[] buffer) { data = buffer; inner = new G.ByteBuffer(buffer); }
		internal ByteBuffer(G.ByteBuffer inner) { this.inner = inner; }

		// The array read from (the caller's own array), or a copy of the builder's whole buffer.
		public byte[] Data { get { return data ?? inner.ToFullArray(); } }
		public int Position { get { return inner.Position; } set { inner.Position = value; } }
		public int Length { get { return inner.Length; } }

		public byte Get(int index) { return inner.Get(index); }
		public sbyte GetSbyte(int index) { return inner.GetSbyte(index); }
		public short GetShort(int index) { return inner.GetShort(index); }
		public ushort GetUshort(int index) { return inner.GetUshort(index); }
		public int GetInt(int index) { return inner.GetInt(index); }
		public uint GetUint(int index) { return inner.GetUint(index); }
		public long GetLong(int index) { return inner.GetLong(index); }
		public ulong GetUlong(int index) { return inner.GetUlong(index); }
		public float GetFloat(int index) { return inner.GetFloat(index); }
		public double GetDouble(int index) { return inner.GetDouble(index); }
	}
}
