/*
 * Reads an image's pixel size straight from the raw stream bytes for PNG, JPEG and BMP, and checks
 * a stream's format signature. Every public method first requires a stream that is non-null,
 * seekable and readable, and otherwise returns Size.Empty or false. The size readers move the
 * stream position and leave it where reading stopped, so the stream must be rewound, for example
 * with ResetImageStreamPosition, before it is read from the start again. The byte helpers return 0
 * if the stream ends in the middle of a value.
 */
using System;
using System.IO;
using Evtero;
using Evtero.Images;

namespace SYDENOR.Common.Utils
{
	using Image = Evtero.Images.Image;

	public static class ImageUtils
	{
		public static Size GetPngDimension(Stream stream)
		{
			if (!IsStreamValid(stream))
			{
				return Size.Empty;
			}
			// Width and height are the two 4-byte values starting at byte 16, read with
			// isLittleEndian set to true, which reverses the bytes before conversion.
			stream.Position = 16L;
			int width = ReadInt32(stream, isLittleEndian: true);
			int height = ReadInt32(stream, isLittleEndian: true);
			return new Size(width, height);
		}

		public static Size GetJpegDimension(Stream stream)
		{
			if (!IsStreamValid(stream))
			{
				return Size.Empty;
			}
			stream.Seek(0L, SeekOrigin.Begin);
			int size = 0;
			int height = 0;
			// Scans every byte. A 255 followed by 192 or 194 starts a block: three bytes are
			// skipped, and the next two 16-bit values are taken as height, then width. A later
			// block replaces the stored pair only when both of its values are larger.
			while (stream.Position < stream.Length)
			{
				if (stream.ReadByte() != 255)
				{
					continue;
				}
				int j = stream.ReadByte();
				if (j == 192 || j == 194)
				{
					stream.Position += 2L + 1L;
					short blockHeight = ReadLittleEndianInt16(stream);
					short blockWidth = ReadLittleEndianInt16(stream);
					if (size < blockHeight && height < blockWidth)
					{
						size = blockHeight;
						height = blockWidth;
					}
				}
			}
			// `height` holds the block width and `size` the block height, so the width comes first
			// here.
			return new Size(height, size);
		}

		public static Size GetBmpDimension(Stream stream)
		{
			if (!IsStreamValid(stream))
			{
				return Size.Empty;
			}
			// Uses the default flag, so these bytes are not reversed.
			stream.Position = 18L;
			int width = ReadInt32(stream);
			int height = ReadInt32(stream);
			return new Size(width, height);
		}

		public static bool BmpCompatible(Stream stream)
		{
			if (!IsStreamValid(stream))
			{
				return false;
			}
			stream.Seek(0L, SeekOrigin.Begin);
			byte[] bmpSignature = new byte[2] { 66, 77 };
			for (int i = 0; i < bmpSignature.Length; i++)
			{
				if (stream.ReadByte() != bmpSignature[i])
				{
					return false;
				}
			}
			return true;
		}

		public static bool JpegCompatible(Stream stream)
		{
			if (IsStreamValid(stream))
			{
				return Image.JpegCompatible(stream);
			}
			return false;
		}

		public static bool PngCompatible(Stream stream)
		{
			if (IsStreamValid(stream))
			{
				return Image.PngCompatible(stream);
			}
			return false;
		}

		public static void ResetImageStreamPosition(Stream st)
		{
			if (IsStreamValid(st))
			{
				st.Position = 0L;
			}
		}

		private static short ReadLittleEndianInt16(Stream binaryReader)
		{
			byte[] bytes = new byte[2];
			for (int i = 0; i < 2; i++)
			{
				int value = binaryReader.ReadByte();
				if (IsByteValid(value))
				{
					// The first byte read goes to index 1 and the second to index 0, the reverse
					// of stream order, before BitConverter.ToInt16.
					bytes[1 - i] = (byte)value;
					continue;
				}
				return 0;
			}
			return BitConverter.ToInt16(bytes, 0);
		}

		private static int ReadInt32(Stream stream, bool isLittleEndian = false)
		{
			byte[] bytes = new byte[4];
			for (int i = 0; i < 4; i++)
			{
				int value = stream.ReadByte();
				if (IsByteValid(value))
				{
					bytes[i] = (byte)value;
					continue;
				}
				return 0;
			}
			if (isLittleEndian)
			{
				Array.Reverse(bytes);
			}
			return BitConverter.ToInt32(bytes, 0);
		}

		private static bool IsByteValid(int b)
		{
			return b != -1;
		}

		private static bool IsStreamValid(Stream st)
		{
			if (st != null && st.CanSeek)
			{
				return st.CanRead;
			}
			return false;
		}
	}
}
