/*
 * Read-only stream that buffers reads from a swappable source; members touching the source or
 * buffer share one lock, so ReAssign can switch sources while another thread reads. The fixed
 * buffer is refilled only when drained, and _position counts bytes handed to callers, which trails
 * the source's own position by whatever is still buffered. Seek and ReAssign both discard the
 * buffer so no bytes from an old position or source are returned.
 */
using System;
using System.IO;

namespace Evtero.Video
{
	public sealed class VideoBufferedStream : Stream
	{
		public const int DefaultBufferSize = 64 * 1024;

		private readonly object _sync = new object();

		private readonly byte[] _buffer;

		private Stream _source;

		private int _bufferOffset;

		private int _bufferCount;

		private long _position;

		public VideoBufferedStream(int bufferSize = DefaultBufferSize)
		{
			if (bufferSize <= 0)
				throw new ArgumentOutOfRangeException("bufferSize");
			_buffer = new byte[bufferSize];
		}

		public Stream Source
		{
			get { lock (_sync) return _source; }
		}

		public bool HasSource
		{
			get { lock (_sync) return _source != null; }
		}

		/// <summary>
		/// Resets the buffer and logical position to zero and rewinds a seekable source; a null
		/// source makes reads return 0 and EndReached true.
		/// </summary>
		public void ReAssign(Stream source)
		{
			lock (_sync)
			{
				_source = source;
				_bufferOffset = 0;
				_bufferCount = 0;
				_position = 0;
				if (source != null && source.CanSeek)
					source.Position = 0;
			}
		}

		public override bool CanRead
		{
			get { lock (_sync) return _source != null && _source.CanRead; }
		}

		public override bool CanSeek
		{
			get { lock (_sync) return _source != null && _source.CanSeek; }
		}

		public override bool CanWrite
		{
			get { return false; }
		}

		public override long Length
		{
			get
			{
				lock (_sync)
				{
					if (_source == null)
						return 0;
					return _source.Length;
				}
			}
		}

		public override long Position
		{
			get { lock (_sync) return _position; }
			set { Seek(value, SeekOrigin.Begin); }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			lock (_sync)
			{
				if (_source == null)
					return 0;
				int total = 0;
				// Serves from the buffer and refills it only when empty, so one call can span
				// several source reads; e.g. with a 64 KB buffer a 100 KB request copies 64 KB,
				// refills, then copies 36 KB, stopping early only when the source returns 0.
				while (count > 0)
				{
					if (_bufferCount == 0)
					{
						_bufferOffset = 0;
						_bufferCount = _source.Read(_buffer, 0, _buffer.Length);
						if (_bufferCount <= 0)
						{
							_bufferCount = 0;
							break;
						}
					}
					int n = Math.Min(count, _bufferCount);
					Buffer.BlockCopy(_buffer, _bufferOffset, buffer, offset, n);
					_bufferOffset += n;
					_bufferCount -= n;
					offset += n;
					count -= n;
					total += n;
				}
				_position += total;
				return total;
			}
		}

		public bool EndReached
		{
			get
			{
				lock (_sync)
				{
					if (_source == null)
						return true;
					if (_bufferCount > 0)
						return false;
					// A non-seekable source can't report its end here, so this stays false until
					// the source is removed.
					return _source.CanSeek && _source.Position >= _source.Length;
				}
			}
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			lock (_sync)
			{
				if (_source == null || !_source.CanSeek)
					throw new NotSupportedException("The video source can't seek");
				// Current is relative to _position rather than the source's position, because the
				// source has read ahead by the buffered bytes; e.g. after reading 10 bytes from a
				// full 64 KB fill the source sits at 65536 while _position is 10.
				long target = origin == SeekOrigin.Begin ? offset
					: origin == SeekOrigin.Current ? _position + offset
					: _source.Length + offset;
				if (target < 0)
					throw new IOException("Seek before the start of the video");
				_source.Position = target;
				_bufferOffset = 0;
				_bufferCount = 0;
				_position = target;
				return target;
			}
		}

		public override void Flush()
		{
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException("The video stream is read-only");
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException("The video stream is read-only");
		}

		protected override void Dispose(bool disposing)
		{
			lock (_sync)
			{
				_bufferOffset = 0;
				_bufferCount = 0;
			}
			base.Dispose(disposing);
		}
	}
}
