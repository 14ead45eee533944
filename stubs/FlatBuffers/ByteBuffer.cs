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

		public byte Get(int index) { return inner.Get(index); }
		public int GetInt(int index) { return inner.GetInt(index); }
		public uint GetUint(int index) { return inner.GetUint(index); }
		public long GetLong(int index) { return inner.GetLong(index); }
		public float GetFloat(int index) { return inner.GetFloat(index); }
	}
}
