/*
 * Decodes an Ogg Vorbis stream into signed 16-bit samples through native VorbisFile bindings. The
 * constructor allocates native state, opens it with callbacks that read and seek the wrapped
 * stream, and caches format, byte length and duration. Read then copies decoded bytes out in
 * chunks, and Dispose releases the native state. The callbacks field keeps their delegates
 * referenced for the decoder's whole lifetime.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Evtero.Internal.NativeBindings.Ogg;

namespace Evtero.Audio.Ogg
{
	public sealed class OggVorbisDecoder : IAudioDecoder
	{
		private const int WordSize = 2;

		private readonly Stream _stream;
		private readonly VorbisFile.Callbacks _callbacks;
		private IntPtr _file;

		public OggVorbisDecoder(Stream stream)
		{
			_stream = stream;
			_callbacks = new VorbisFile.Callbacks
			{
				Read = OnRead,
				Seek = OnSeek,
				Close = key => 0,
				Tell = key => (IntPtr)_stream.Position
			};
			if (!_stream.CanSeek)
				_callbacks.Seek = null;

			_file = Marshal.AllocHGlobal(VorbisFile.FileStateSize);
			// The callbacks ignore their data-source argument and use _stream directly.
			int result = VorbisFile.OpenCallbacks(new IntPtr(1), _file, IntPtr.Zero, IntPtr.Zero, _callbacks);
			if (result != 0)
			{
				// Freed here because a throwing constructor leaves no instance to dispose.
				Marshal.FreeHGlobal(_file);
				_file = IntPtr.Zero;
				throw new InvalidDataException(result == VorbisFile.NotVorbis
					? "The stream is not Ogg Vorbis"
					: "Ogg Vorbis stream cannot be opened: " + result);
			}

			var info = (VorbisFile.Info)Marshal.PtrToStructure(VorbisFile.GetInfo(_file, -1), typeof(VorbisFile.Info));
			Format = new AudioFormat(info.Channels, WordSize * 8, (int)info.Rate);
			long samples = VorbisFile.PcmTotal(_file, -1);
			// Byte length is samples × channels × 2; e.g. 44100 stereo samples give 176400, and a
			// negative total gives 0.
			PcmLength = samples < 0 ? 0 : samples * info.Channels * WordSize;
			Duration = VorbisFile.TimeTotal(_file, -1);
		}

		public AudioFormat Format { get; private set; }

		public long PcmLength { get; private set; }

		public double Duration { get; private set; }

		public int Read(byte[] buffer, int offset, int count)
		{
			if (_file == IntPtr.Zero)
				throw new ObjectDisposedException(GetType().Name);

			int total = 0;
			var chunk = new byte[Math.Min(count, 4096)];
			while (total < count)
			{
				int bitstream;
				// Asks for little-endian, 2-byte, signed samples, at most the bytes still wanted.
				int read = (int)VorbisFile.Read(_file, chunk, Math.Min(chunk.Length, count - total), 0, WordSize, 1, out bitstream);
				// Zero ends the loop, so fewer bytes than asked means the stream ended; negative
				// codes throw.
				if (read == 0)
					break;
				if (read < 0)
					throw new InvalidDataException("Ogg Vorbis stream is damaged: " + read);

				Buffer.BlockCopy(chunk, 0, buffer, offset + total, read);
				total += read;
			}
			return total;
		}

		private IntPtr OnRead(IntPtr buffer, IntPtr size, IntPtr count, uint streamKey)
		{
			int wanted = (int)((long)size * (long)count);
			var bytes = new byte[wanted];
			int read = _stream.Read(bytes, 0, wanted);
			Marshal.Copy(bytes, 0, buffer, read);
			// Reports whole items read; Max avoids dividing by a zero item size.
			return (IntPtr)(read / Math.Max(1, (int)size));
		}

		private int OnSeek(uint streamKey, long offset, NativeSeekMode whence)
		{
			// Any whence other than Cur or End seeks from the start, and success is always
			// reported.
			SeekOrigin origin = whence == NativeSeekMode.Cur ? SeekOrigin.Current : whence == NativeSeekMode.End ? SeekOrigin.End : SeekOrigin.Begin;
			_stream.Seek(offset, origin);
			return 0;
		}

		public void Dispose()
		{
			// Zeroing the pointer makes a second Dispose do nothing and later Read calls throw.
			if (_file != IntPtr.Zero)
			{
				VorbisFile.Clear(_file);
				Marshal.FreeHGlobal(_file);
				_file = IntPtr.Zero;
			}
		}
	}
}
