// Stand-in for Unity's textures: Texture2D holds real pixels (row 0 at the bottom), packs
// textures into an atlas and encodes a real PNG; RenderTexture holds the pixels a camera renders
// into, for ReadPixels.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		int widthValue;
		int heightValue;
		Color[] pixels;

		/// <summary>A texture of that size, every pixel clear.</summary>
		public Texture2D(int width, int height) => Resize(width, height);

		public int width => widthValue;
		public int height => heightValue;

		void Resize(int width, int height)
		{
			widthValue = width;
			heightValue = height;
			pixels = new Color[width * height];
		}

		/// <summary>Coordinates outside the texture wrap around (repeat).</summary>
		public Color GetPixel(int x, int y)
		{
			if (widthValue == 0 || heightValue == 0)
				return Color.clear;
			x = ((x % widthValue) + widthValue) % widthValue;
			y = ((y % heightValue) + heightValue) % heightValue;
			return pixels[y * widthValue + x];
		}

		/// <summary>A pixel outside the texture is ignored.</summary>
		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && x < widthValue && y >= 0 && y < heightValue)
				pixels[y * widthValue + x] = color;
		}

		/// <summary>All pixels, row by row from the bottom.</summary>
		public void SetPixels(Color[] colors)
		{
			if (colors.Length != pixels.Length)
				throw new ArgumentException("SetPixels needs " + pixels.Length + " colors, got " + colors.Length + ".");
			Array.Copy(colors, pixels, pixels.Length);
		}

		/// <summary>Uploads to the graphics card in Unity; nothing to do here.</summary>
		public void Apply() { }

		/// <summary>
		/// Copies a rectangle of RenderTexture.active (or of the screen, plain black, when none is
		/// active) into this texture at (destX, destY).
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture from = RenderTexture.active;
			int x0 = Mathf.RoundToInt(source.x), y0 = Mathf.RoundToInt(source.y);
			int w = Mathf.RoundToInt(source.width), h = Mathf.RoundToInt(source.height);
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					Color c = from != null ? from.GetPixel(x0 + x, y0 + y) : Color.black;
					SetPixel(destX + x, destY + y, c);
				}
			}
		}

		/// <summary>
		/// Lays the textures out in rows (tallest first, padding pixels apart), copies their pixels
		/// in, and makes this texture the smallest power-of-two square that holds them, at most
		/// maximumAtlasSize; if they do not fit at that size they are shrunk by halves until they do.
		/// Returns each texture's place in 0..1 atlas coordinates (zero for a null entry).
		/// </summary>
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
		{
			Rect[] rects = new Rect[textures.Length];
			for (int shrink = 1; ; shrink *= 2)
			{
				int[] w = new int[textures.Length], h = new int[textures.Length];
				for (int i = 0; i < textures.Length; i++)
				{
					if (textures[i] != null)
					{
						w[i] = Math.Max(1, textures[i].width / shrink);
						h[i] = Math.Max(1, textures[i].height / shrink);
					}
				}
				int size = 1;
				int[] px = null, py = null;
				while (size <= maximumAtlasSize && !TryShelves(w, h, padding, size, out px, out py))
					size *= 2;
				if (size > maximumAtlasSize)
				{
					if (shrink >= 1 << 16)
						throw new InvalidOperationException("PackTextures: the textures do not fit in " + maximumAtlasSize + " pixels.");
					continue;
				}

				Resize(size, size);
				for (int i = 0; i < textures.Length; i++)
				{
					if (textures[i] == null)
						continue;
					for (int y = 0; y < h[i]; y++)
					{
						for (int x = 0; x < w[i]; x++)
							SetPixel(px[i] + x, py[i] + y, textures[i].GetPixel(x * shrink, y * shrink));
					}
					rects[i] = new Rect((float)px[i] / size, (float)py[i] / size, (float)w[i] / size, (float)h[i] / size);
				}
				return rects;
			}
		}

		/// <summary>
		/// Shelf packing into a size x size square: rows filled left to right from the bottom,
		/// tallest textures first.
		/// </summary>
		static bool TryShelves(int[] w, int[] h, int padding, int size, out int[] px, out int[] py)
		{
			px = new int[w.Length];
			py = new int[w.Length];
			List<int> order = new List<int>();
			for (int i = 0; i < w.Length; i++)
			{
				if (w[i] > 0)
					order.Add(i);
			}
			order.Sort((a, b) => h[b] != h[a] ? h[b].CompareTo(h[a]) : a.CompareTo(b));
			int x = 0, y = 0, rowHeight = 0;
			foreach (int i in order)
			{
				if (w[i] > size)
					return false;
				if (x > 0 && x + w[i] > size)
				{
					y += rowHeight + padding;
					x = 0;
					rowHeight = 0;
				}
				if (y + h[i] > size)
					return false;
				px[i] = x;
				py[i] = y;
				x += w[i] + padding;
				rowHeight = Math.Max(rowHeight, h[i]);
			}
			return true;
		}

		/// <summary>The texture as a PNG file: 8-bit RGBA, top row first.</summary>
		public byte[] EncodeToPNG() => Png.Encode(widthValue, heightValue, pixels);
	}

	public class RenderTexture : Texture
	{
		readonly int widthValue;
		readonly int heightValue;
		readonly Color[] pixels;

		/// <summary>depth (bits of the depth buffer) changes nothing here.</summary>
		public RenderTexture(int width, int height, int depth)
		{
			widthValue = width;
			heightValue = height;
			pixels = new Color[width * height];
		}

		public int width => widthValue;
		public int height => heightValue;

		/// <summary>Where ReadPixels reads from; null means the screen.</summary>
		public static RenderTexture active { get; set; }

		internal void Fill(Color color) => Array.Fill(pixels, color);

		internal Color GetPixel(int x, int y)
		{
			if (x < 0 || y < 0 || x >= widthValue || y >= heightValue)
				return Color.clear;
			return pixels[y * widthValue + x];
		}
	}

	/// <summary>PNG writing: signature, IHDR, one zlib-compressed IDAT (no filtering), IEND.</summary>
	internal static class Png
	{
		static readonly uint[] crcTable = MakeCrcTable();

		internal static byte[] Encode(int width, int height, Color[] pixels)
		{
			byte[] raw = new byte[height * (1 + width * 4)];
			int k = 0;
			for (int row = height - 1; row >= 0; row--)
			{
				raw[k++] = 0;
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[row * width + x];
					raw[k++] = ToByte(c.r);
					raw[k++] = ToByte(c.g);
					raw[k++] = ToByte(c.b);
					raw[k++] = ToByte(c.a);
				}
			}

			MemoryStream compressed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
				z.Write(raw, 0, raw.Length);

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			PutBigEndian(header, 0, (uint)width);
			PutBigEndian(header, 4, (uint)height);
			header[8] = 8;  // bits per channel
			header[9] = 6;  // RGBA
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", compressed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte ToByte(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] typeAndData = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++)
				typeAndData[i] = (byte)type[i];
			Array.Copy(data, 0, typeAndData, 4, data.Length);
			byte[] number = new byte[4];
			PutBigEndian(number, 0, (uint)data.Length);
			s.Write(number, 0, 4);
			s.Write(typeAndData, 0, typeAndData.Length);
			PutBigEndian(number, 0, Crc32(typeAndData));
			s.Write(number, 0, 4);
		}

		static void PutBigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static uint[] MakeCrcTable()
		{
			uint[] table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				table[n] = c;
			}
			return table;
		}

		static uint Crc32(byte[] bytes)
		{
			uint c = 0xFFFFFFFFu;
			foreach (byte b in bytes)
				c = crcTable[(c ^ b) & 0xFF] ^ (c >> 8);
			return c ^ 0xFFFFFFFFu;
		}
	}
}
