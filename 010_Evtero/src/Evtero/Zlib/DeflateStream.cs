/*
 * Write-only compressing stream that picks raw deflate, zlib or gzip framing from WindowBits and
 * maps the 0 to 9 level onto the four .NET compression levels. Writes and Flush go to the inner
 * compressor, every read, seek or length member throws, and disposing finishes the inner
 * compressor while leaving the caller's stream open.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Evtero.Zlib
{
	public class DeflateStream : Stream
	{
		private readonly Stream _deflater;

		public DeflateStream(Stream stream, CompressionLevel level, WindowBits windowBits)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			_deflater = Open(stream, ToLevel(level), windowBits);
		}

		private static System.IO.Compression.CompressionLevel ToLevel(CompressionLevel level)
		{
			// E.g. Level0 is no compression, Level1 to Level3 fastest, Level4 to Level8 optimal
			// and Level9 smallest size.
			if (level <= CompressionLevel.Level0)
				return System.IO.Compression.CompressionLevel.NoCompression;
			if (level <= CompressionLevel.Level3)
				return System.IO.Compression.CompressionLevel.Fastest;
			if (level <= CompressionLevel.Level8)
				return System.IO.Compression.CompressionLevel.Optimal;
			return System.IO.Compression.CompressionLevel.SmallestSize;
		}

		private static Stream Open(Stream stream, System.IO.Compression.CompressionLevel level, WindowBits windowBits)
		{
			switch (windowBits)
			{
				case WindowBits.RAW:
					// leaveOpen is true for each format so the caller keeps ownership of the
					// target stream.
					return new System.IO.Compression.DeflateStream(stream, level, true);
				case WindowBits.ZLIB:
					return new ZLibStream(stream, level, true);
				case WindowBits.GZIP:
					return new GZipStream(stream, level, true);
				default:
					throw new ArgumentOutOfRangeException("windowBits", windowBits, "unsupported windowBits");
			}
		}

		public override bool CanRead => false;

		public override bool CanSeek => false;

		public override bool CanWrite => _deflater.CanWrite;

		public override long Length => throw new NotSupportedException();

		public override long Position
		{
			get => throw new NotSupportedException();
			set => throw new NotSupportedException();
		}

		public override void Flush()
		{
			_deflater.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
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
			_deflater.Write(buffer, offset, count);
		}

		protected override void Dispose(bool disposing)
		{
			// Disposing the inner compressor writes its remaining compressed data, so Dispose must
			// run before the output is used.
			if (disposing)
				_deflater.Dispose();
			base.Dispose(disposing);
		}
	}
}
