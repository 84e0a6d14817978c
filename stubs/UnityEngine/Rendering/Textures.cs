// Stand-in for Unity 5 (engine): Texture, Texture2D, RenderTexture, WebCamTexture, WebCamDevice, TextureFormat,
// TextureWrapMode, called members only. A Texture2D really holds its pixels: PNG files are decoded and encoded,
// a JPEG gives its size (its pixels stay grey); nothing is shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public class Texture : Object
	{
		protected int m_nWidth;
		protected int m_nHeight;
		private TextureWrapMode m_WrapMode = TextureWrapMode.Repeat;

		public int width
		{
			get { return m_nWidth; }
		}

		public int height
		{
			get { return m_nHeight; }
		}

		public TextureWrapMode wrapMode
		{
			get { return m_WrapMode; }
			set { m_WrapMode = value; }
		}
	}

	public sealed class Texture2D : Texture
	{
		private TextureFormat m_Format;
		private Color[] m_arrPixels;

		// Unity's stand-in picture for data that is not an image: 8x8.
		private const int ERROR_SIZE = 8;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Format = format;
			Resize(width, height, new Color(0.8f, 0.8f, 0.8f, 0.8f));
		}

		private void Resize(int nWidth, int nHeight, Color fill)
		{
			m_nWidth = Math.Max(0, nWidth);
			m_nHeight = Math.Max(0, nHeight);
			m_arrPixels = new Color[m_nWidth * m_nHeight];
			for (int i = 0; i < m_arrPixels.Length; i++)
				m_arrPixels[i] = fill;
		}

		private Color Stored(Color c)
		{
			if (m_Format == TextureFormat.RGB24)
				c.a = 1f;
			return c;
		}

		public Color GetPixel(int x, int y)
		{
			if (m_nWidth == 0 || m_nHeight == 0)
				return Color.clear;
			x = Wrap(x, m_nWidth);
			y = Wrap(y, m_nHeight);
			return m_arrPixels[y * m_nWidth + x];
		}

		private int Wrap(int n, int nSize)
		{
			if (wrapMode == TextureWrapMode.Clamp)
				return n < 0 ? 0 : (n >= nSize ? nSize - 1 : n);
			n %= nSize;
			return n < 0 ? n + nSize : n;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_nWidth || y >= m_nHeight)
				return;
			m_arrPixels[y * m_nWidth + x] = Stored(color);
		}

		public Color[] GetPixels()
		{
			return (Color[])m_arrPixels.Clone();
		}

		/// <summary>
		/// Unity returns the pixels of the asked mip level; this stub never builds mip levels and
		/// ignores miplevel, always returning the full-size pixels.
		/// </summary>
		public Color[] GetPixels(int miplevel)
		{
			return GetPixels();
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels(colors, 0);
		}

		public void SetPixels(Color[] colors, int miplevel)
		{
			if (colors == null || colors.Length != m_arrPixels.Length)
				throw new ArgumentException("Array size must be at least width*height");
			for (int i = 0; i < colors.Length; i++)
				m_arrPixels[i] = Stored(colors[i]);
		}

		// u, v in 0..1 over the texture, filtered between the four nearest texels.
		public Color GetPixelBilinear(float u, float v)
		{
			if (m_nWidth == 0 || m_nHeight == 0)
				return Color.clear;
			float fX = u * m_nWidth - 0.5f;
			float fY = v * m_nHeight - 0.5f;
			int nX = (int)Math.Floor(fX);
			int nY = (int)Math.Floor(fY);
			float fTx = fX - nX;
			float fTy = fY - nY;
			Color c00 = GetPixel(nX, nY);
			Color c10 = GetPixel(nX + 1, nY);
			Color c01 = GetPixel(nX, nY + 1);
			Color c11 = GetPixel(nX + 1, nY + 1);
			return Color.Lerp(Color.Lerp(c00, c10, fTx), Color.Lerp(c01, c11, fTx), fTy);
		}

		/// <summary>
		/// Unity uploads the pixels to the GPU in Apply; this stub keeps pixels only in memory, so
		/// Apply does nothing and GetPixel sees a SetPixel change before any Apply.
		/// </summary>
		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}

		// Copies from RenderTexture.active (or the screen). Nothing is ever drawn there, so it reads as black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture rt = RenderTexture.active;
			int nSrcW = rt != null ? rt.width : Screen.width;
			int nSrcH = rt != null ? rt.height : Screen.height;
			int nW = (int)source.width;
			int nH = (int)source.height;
			for (int y = 0; y < nH; y++)
			{
				for (int x = 0; x < nW; x++)
				{
					int nSx = (int)source.x + x;
					int nSy = (int)source.y + y;
					if (nSx < 0 || nSy < 0 || nSx >= nSrcW || nSy >= nSrcH)
						continue;
					SetPixel(destX + x, destY + y, Color.black);
				}
			}
		}

		// PNG files are decoded; JPEG gives its size. Data that is neither leaves the 8x8 error picture and false.
		public bool LoadImage(byte[] data)
		{
			int nW, nH;
			Color[] arrPixels;
			if (ImageCodec.TryDecodePng(data, out nW, out nH, out arrPixels))
			{
				m_nWidth = nW;
				m_nHeight = nH;
				m_arrPixels = arrPixels;
				if (m_Format == TextureFormat.RGB24 || m_Format == TextureFormat.Alpha8)
					m_Format = TextureFormat.ARGB32;
				return true;
			}
			if (ImageCodec.TryReadJpegSize(data, out nW, out nH))
			{
				m_Format = TextureFormat.RGB24;
				Resize(nW, nH, new Color(0.5f, 0.5f, 0.5f, 1f));
				return true;
			}
			Resize(ERROR_SIZE, ERROR_SIZE, new Color(1f, 0f, 1f, 1f));
			return false;
		}

		public byte[] EncodeToPNG()
		{
			return ImageCodec.EncodePng(m_nWidth, m_nHeight, m_arrPixels, m_Format != TextureFormat.RGB24);
		}
	}

	public sealed class RenderTexture : Texture
	{
		private static RenderTexture s_Active;

		public RenderTexture(int width, int height, int depth)
		{
			m_nWidth = width;
			m_nHeight = height;
		}

		public static RenderTexture active
		{
			get { return s_Active; }
			set { s_Active = value; }
		}
	}

	public struct WebCamDevice
	{
		internal string m_strName;

		public string name
		{
			get { return m_strName; }
		}
	}

	// This machine has no camera: devices is empty and a camera texture never gets a frame.
	public sealed class WebCamTexture : Texture
	{
		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
		{
			this.requestedWidth = requestedWidth;
			this.requestedHeight = requestedHeight;
			m_nWidth = 16;
			m_nHeight = 16;
		}

		public static WebCamDevice[] devices
		{
			get { return new WebCamDevice[0]; }
		}

		public int requestedWidth { get; set; }
		public int requestedHeight { get; set; }

		public int videoRotationAngle
		{
			get { return 0; }
		}

		public void Play()
		{
		}

		public void Pause()
		{
		}

		public void Stop()
		{
		}
	}

	// PNG reading and writing for Texture2D (8-bit greyscale/RGB/RGBA, palette, not interlaced), and the size of a JPEG.
	internal static class ImageCodec
	{
		private static readonly byte[] s_arrPngSig = { 137, 80, 78, 71, 13, 10, 26, 10 };
		private static uint[] s_arrCrcTable;

		private static uint ReadU32(byte[] b, int i)
		{
			return ((uint)b[i] << 24) | ((uint)b[i + 1] << 16) | ((uint)b[i + 2] << 8) | b[i + 3];
		}

		internal static bool TryDecodePng(byte[] data, out int nWidth, out int nHeight, out Color[] arrPixels)
		{
			nWidth = 0;
			nHeight = 0;
			arrPixels = null;
			if (data == null || data.Length < 33)
				return false;
			for (int i = 0; i < 8; i++)
				if (data[i] != s_arrPngSig[i])
					return false;
			try
			{
				int nPos = 8;
				int nBitDepth = 0, nColorType = 0, nInterlace = 0;
				byte[] arrPalette = null;
				byte[] arrTrns = null;
				MemoryStream idat = new MemoryStream();
				while (nPos + 8 <= data.Length)
				{
					int nLen = (int)ReadU32(data, nPos);
					string strType = System.Text.Encoding.ASCII.GetString(data, nPos + 4, 4);
					int nData = nPos + 8;
					if (nLen < 0 || nData + nLen > data.Length)
						return false;
					if (strType == "IHDR")
					{
						nWidth = (int)ReadU32(data, nData);
						nHeight = (int)ReadU32(data, nData + 4);
						nBitDepth = data[nData + 8];
						nColorType = data[nData + 9];
						nInterlace = data[nData + 12];
					}
					else if (strType == "PLTE")
					{
						arrPalette = new byte[nLen];
						Array.Copy(data, nData, arrPalette, 0, nLen);
					}
					else if (strType == "tRNS")
					{
						arrTrns = new byte[nLen];
						Array.Copy(data, nData, arrTrns, 0, nLen);
					}
					else if (strType == "IDAT")
						idat.Write(data, nData, nLen);
					else if (strType == "IEND")
						break;
					nPos = nData + nLen + 4;
				}
				// Unity's LoadImage also reads 16-bit and interlaced PNG files. This decoder
				// rejects them, so LoadImage then leaves the 8x8 error picture and returns false.
				if (nWidth <= 0 || nHeight <= 0 || nBitDepth != 8 || nInterlace != 0)
					return false;
				int nChannels;
				switch (nColorType)
				{
					case 0: nChannels = 1; break;
					case 2: nChannels = 3; break;
					case 3: nChannels = 1; break;
					case 4: nChannels = 2; break;
					case 6: nChannels = 4; break;
					default: return false;
				}
				int nStride = nWidth * nChannels;
				byte[] arrRaw = new byte[(nStride + 1) * nHeight];
				idat.Position = 0;
				using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
				{
					int nRead = 0;
					while (nRead < arrRaw.Length)
					{
						int n = z.Read(arrRaw, nRead, arrRaw.Length - nRead);
						if (n <= 0)
							return false;
						nRead += n;
					}
				}
				byte[] arrPrev = new byte[nStride];
				byte[] arrCur = new byte[nStride];
				arrPixels = new Color[nWidth * nHeight];
				for (int y = 0; y < nHeight; y++)
				{
					int nRow = y * (nStride + 1);
					int nFilter = arrRaw[nRow];
					for (int x = 0; x < nStride; x++)
					{
						int a = x >= nChannels ? arrCur[x - nChannels] : 0;
						int b = arrPrev[x];
						int c = x >= nChannels ? arrPrev[x - nChannels] : 0;
						int nVal = arrRaw[nRow + 1 + x];
						switch (nFilter)
						{
							case 1: nVal += a; break;
							case 2: nVal += b; break;
							case 3: nVal += (a + b) / 2; break;
							case 4:
								{
									int p = a + b - c;
									int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
									nVal += (pa <= pb && pa <= pc) ? a : (pb <= pc ? b : c);
									break;
								}
						}
						arrCur[x] = (byte)nVal;
					}
					// PNG rows run top to bottom; Unity's rows run bottom to top.
					int nDst = (nHeight - 1 - y) * nWidth;
					for (int x = 0; x < nWidth; x++)
					{
						int i = x * nChannels;
						byte r, g, bl, al = 255;
						switch (nColorType)
						{
							case 0: r = g = bl = arrCur[i]; break;
							case 2: r = arrCur[i]; g = arrCur[i + 1]; bl = arrCur[i + 2]; break;
							case 3:
								{
									int k = arrCur[i];
									if (arrPalette == null || k * 3 + 2 >= arrPalette.Length)
										return false;
									r = arrPalette[k * 3]; g = arrPalette[k * 3 + 1]; bl = arrPalette[k * 3 + 2];
									if (arrTrns != null && k < arrTrns.Length)
										al = arrTrns[k];
									break;
								}
							case 4: r = g = bl = arrCur[i]; al = arrCur[i + 1]; break;
							default: r = arrCur[i]; g = arrCur[i + 1]; bl = arrCur[i + 2]; al = arrCur[i + 3]; break;
						}
						arrPixels[nDst + x] = new Color(r / 255f, g / 255f, bl / 255f, al / 255f);
					}
					byte[] arrTmp = arrPrev;
					arrPrev = arrCur;
					arrCur = arrTmp;
				}
				return true;
			}
			catch (Exception)
			{
				arrPixels = null;
				return false;
			}
		}

		internal static bool TryReadJpegSize(byte[] data, out int nWidth, out int nHeight)
		{
			nWidth = 0;
			nHeight = 0;
			if (data == null || data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
				return false;
			int nPos = 2;
			while (nPos + 4 <= data.Length)
			{
				if (data[nPos] != 0xFF)
					return false;
				int nMarker = data[nPos + 1];
				if (nMarker == 0xFF)
				{
					nPos++;
					continue;
				}
				if (nMarker == 0xD8 || (nMarker >= 0xD0 && nMarker <= 0xD7) || nMarker == 0x01)
				{
					nPos += 2;
					continue;
				}
				int nLen = (data[nPos + 2] << 8) | data[nPos + 3];
				bool bSof = nMarker >= 0xC0 && nMarker <= 0xCF && nMarker != 0xC4 && nMarker != 0xC8 && nMarker != 0xCC;
				if (bSof)
				{
					if (nPos + 9 > data.Length)
						return false;
					nHeight = (data[nPos + 5] << 8) | data[nPos + 6];
					nWidth = (data[nPos + 7] << 8) | data[nPos + 8];
					return nWidth > 0 && nHeight > 0;
				}
				if (nMarker == 0xD9 || nMarker == 0xDA)
					return false;
				nPos += 2 + nLen;
			}
			return false;
		}

		private static uint Crc(byte[] buf, int nOffset, int nCount)
		{
			if (s_arrCrcTable == null)
			{
				uint[] arr = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					arr[n] = c;
				}
				s_arrCrcTable = arr;
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = nOffset; i < nOffset + nCount; i++)
				crc = s_arrCrcTable[(crc ^ buf[i]) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}

		private static void WriteChunk(MemoryStream ms, string strType, byte[] arrData)
		{
			byte[] arrChunk = new byte[arrData.Length + 4];
			System.Text.Encoding.ASCII.GetBytes(strType, 0, 4, arrChunk, 0);
			Array.Copy(arrData, 0, arrChunk, 4, arrData.Length);
			WriteU32(ms, (uint)arrData.Length);
			ms.Write(arrChunk, 0, arrChunk.Length);
			WriteU32(ms, Crc(arrChunk, 0, arrChunk.Length));
		}

		private static void WriteU32(Stream s, uint v)
		{
			s.WriteByte((byte)(v >> 24));
			s.WriteByte((byte)(v >> 16));
			s.WriteByte((byte)(v >> 8));
			s.WriteByte((byte)v);
		}

		private static byte ToByte(float f)
		{
			return (byte)Math.Round(Math.Max(0f, Math.Min(1f, f)) * 255f);
		}

		internal static byte[] EncodePng(int nWidth, int nHeight, Color[] arrPixels, bool bAlpha)
		{
			int nChannels = bAlpha ? 4 : 3;
			MemoryStream ms = new MemoryStream();
			ms.Write(s_arrPngSig, 0, s_arrPngSig.Length);
			MemoryStream hdr = new MemoryStream();
			WriteU32(hdr, (uint)nWidth);
			WriteU32(hdr, (uint)nHeight);
			hdr.WriteByte(8);
			hdr.WriteByte((byte)(bAlpha ? 6 : 2));
			hdr.WriteByte(0);
			hdr.WriteByte(0);
			hdr.WriteByte(0);
			WriteChunk(ms, "IHDR", hdr.ToArray());
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] arrRow = new byte[1 + nWidth * nChannels];
				for (int y = nHeight - 1; y >= 0; y--)
				{
					arrRow[0] = 0;
					for (int x = 0; x < nWidth; x++)
					{
						Color c = arrPixels[y * nWidth + x];
						int i = 1 + x * nChannels;
						arrRow[i] = ToByte(c.r);
						arrRow[i + 1] = ToByte(c.g);
						arrRow[i + 2] = ToByte(c.b);
						if (bAlpha)
							arrRow[i + 3] = ToByte(c.a);
					}
					z.Write(arrRow, 0, arrRow.Length);
				}
			}
			WriteChunk(ms, "IDAT", raw.ToArray());
			WriteChunk(ms, "IEND", new byte[0]);
			return ms.ToArray();
		}
	}
}
