// Stand-in for DamienG Crc32: standard CRC-32, computed by System.IO.Hashing.Crc32.
using System.Text;

namespace DamienG.Security.Cryptography
{
	public static class Crc32
	{
		public static uint Compute(byte[] buffer) { return global::System.IO.Hashing.Crc32.HashToUInt32(buffer); }
		public static uint Compute(string text) { return Compute(Encoding.UTF8.GetBytes(text)); }
	}
}
