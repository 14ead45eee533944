// Stand-in for FlatBuffers (old C# API): Table and Struct base classes; Table's helpers forward to Google.FlatBuffers.Table.
using G = Google.FlatBuffers;

namespace FlatBuffers
{
	public abstract class Table
	{
		protected int bb_pos;
		protected ByteBuffer bb;

		private G.Table Inner { get { return new G.Table(bb_pos, bb.inner); } }

		protected int __offset(int vtableOffset) { return Inner.__offset(vtableOffset); }
		protected int __indirect(int offset) { return Inner.__indirect(offset); }
		protected string __string(int offset) { return Inner.__string(offset); }
		protected int __vector_len(int offset) { return Inner.__vector_len(offset); }
		protected int __vector(int offset) { return Inner.__vector(offset); }
		protected static bool __has_identifier(ByteBuffer bb, string ident) { return G.Table.__has_identifier(bb.inner, ident); }
	}

	public abstract class Struct
	{
		protected int bb_pos;
		protected ByteBuffer bb;
	}
}
