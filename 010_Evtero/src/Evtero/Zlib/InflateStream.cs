/*
 * Read-only decompressing stream whose format follows zlib's windowBits convention: -15 to -8
 * means raw deflate, 8 to 15 zlib, 24 to 31 gzip, and 40 to 47 detects gzip or zlib from the first
 * two bytes. Only the range picks the format; the window size itself is not passed on. Read keeps
 * pulling from the decompressor until the request is filled or the data ends.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Evtero.Zlib
{
	public class InflateStream : Stream
	{
		private readonly Stream _inflater;

		public InflateStream(Stream stream, int windowBits)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			_inflater = Open(stream, windowBits);
		}

		private static Stream Open(Stream stream, int windowBits)
		{
			if (windowBits >= -15 && windowBits <= -8)
				return new System.IO.Compression.DeflateStream(stream, CompressionMode.Decompress, true);
			if (windowBits >= 8 && windowBits <= 15)
				return new ZLibStream(stream, CompressionMode.Decompress, true);
			if (windowBits >= 24 && windowBits <= 31)
				return new GZipStream(stream, CompressionMode.Decompress, true);
			if (windowBits >= 40 && windowBits <= 47)
			{
				// Detection consumes two bytes from a possibly non-seekable stream, so they are
				// put back in front through ConcatStream; 0x1f 0x8b, gzip's magic number, selects
				// gzip and anything else zlib, and fewer than two bytes throws.
				var first = stream.ReadByte();
				var second = stream.ReadByte();
				if (first < 0 || second < 0)
					throw new InvalidDataException("Deflated stream is too short.");
				var head = new MemoryStream(new[] { (byte)first, (byte)second });
				var joined = new ConcatStream(head, stream);
				if (first == 0x1f && second == 0x8b)
					return new GZipStream(joined, CompressionMode.Decompress, true);
				return new ZLibStream(joined, CompressionMode.Decompress, true);
			}
			throw new ArgumentOutOfRangeException("windowBits", windowBits, "Invalid zlib windowBits.");
		}

		public override bool CanRead { get { return true; } }

		public override bool CanSeek { get { return false; } }

		public override bool CanWrite { get { return false; } }

		public override long Length { get { throw new NotSupportedException(); } }

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			int total = 0;
			// A single inner read may return fewer bytes than asked, e.g. 60 of 100; looping fills
			// all 100, so a short result means the inner stream returned 0.
			while (total < count)
			{
				int read = _inflater.Read(buffer, offset + total, count - total);
				if (read <= 0)
					break;
				total += read;
			}
			return total;
		}

		public override void Flush()
		{
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_inflater.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Reads the first stream until it returns 0, then the second; each call reads from only
		/// one of them, so a read at the boundary can return just the remaining head bytes.
		/// </summary>
		private sealed class ConcatStream : Stream
		{
			private readonly Stream _first;
			private readonly Stream _second;

			public ConcatStream(Stream first, Stream second)
			{
				_first = first;
				_second = second;
			}

			public override bool CanRead { get { return true; } }
			public override bool CanSeek { get { return false; } }
			public override bool CanWrite { get { return false; } }
			public override long Length { get { throw new NotSupportedException(); } }
			public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

			public override int Read(byte[] buffer, int offset, int count)
			{
				int read = _first.Read(buffer, offset, count);
				return read > 0 ? read : _second.Read(buffer, offset, count);
			}

			public override void Flush() { }
			public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
			public override void SetLength(long value) { throw new NotSupportedException(); }
			public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		}
	}
}
