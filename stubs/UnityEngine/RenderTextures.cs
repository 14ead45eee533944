// Stand-in for UnityEngine textures and sprites: sizes held in memory; JPG encoding writes a small valid header, LoadImage reads the size from one.
using System;

namespace UnityEngine
{
	public enum RenderTextureFormat { ARGB32 = 0 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { Resize(width, height); }
		void Resize(int w, int h) { width = Math.Max(w, 0); height = Math.Max(h, 0); }

		// A JPEG header (SOI, JFIF, a baseline frame header with the size) and EOI; no scan data.
		public byte[] EncodeToJPG(int quality)
		{
			byte[] b = { 0xFF, 0xD8, 0xFF, 0xE0, 0, 16, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0,
				0xFF, 0xC0, 0, 17, 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 3, 1, 0x11, 0, 2, 0x11, 0, 3, 0x11, 0,
				0xFF, 0xD9 };
			return b;
		}

		// Reads the size from a PNG or JPEG header; pixel data is not decoded.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 137 && data[1] == 80 && data[2] == 78 && data[3] == 71)
			{
				Resize(GetInt(data, 16), GetInt(data, 20));
				return true;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 8 < data.Length; i++)
					if (data[i] == 0xFF && (data[i + 1] == 0xC0 || data[i + 1] == 0xC2))
					{
						Resize((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]);
						return true;
					}
			}
			return false;
		}

		static int GetInt(byte[] b, int at) => (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
	}

	public class RenderTexture : Texture
	{
		bool created;
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width; this.height = height;
		}
		public bool Create() { created = true; return true; }
		public bool IsCreated() => created;
		public void Release() { created = false; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture != null ? texture.name : "" };
	}
}
