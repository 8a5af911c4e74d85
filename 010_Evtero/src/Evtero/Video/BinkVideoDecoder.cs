using System;
using System.IO;

namespace Evtero.Video
{
	/// <summary>
	/// STAND-IN for the native video decoder. The machines' videos are Bink files (.bik), decoded on the device by
	/// RAD's native Bink library (BinkAndroid, see Evtero.Internal.NativeBindings.Bink), which cannot be had; this
	/// stand-in takes its place. It reads the file's Bink header (the BINKHDR layout: marker, size, frames, largest
	/// frame size, internal frames, width, height, frame rate and its divider, flags, tracks) for the size, frame
	/// count, frame rate and alpha plane, or reports the description it is given, and decodes no picture: every
	/// frame it hands out is the blank (black) frame the VideoFrame's planes are made as. Players and frame sources
	/// move through its frames with time as they would through a real video, so videos play, loop and finish.
	/// </summary>
	public sealed class StandInVideoDecoder : IVideoDecoder
	{
		private const int HeaderSize = 44;

		// BinkNativeWrapper.NativeConstants.BINKALPHA: the file has an alpha plane.
		private const uint AlphaFlag = 0x00100000;

		private readonly VideoDescription _description;

		private bool _disposed;

		public StandInVideoDecoder(VideoDescription description)
		{
			if (description == null)
				throw new ArgumentNullException("description");
			_description = description;
		}

		public VideoDescription Description
		{
			get { return _description; }
		}

		/// <summary>
		/// A decoder for the Bink file in <paramref name="stream"/>, or null when the stream holds no Bink header.
		/// The stream is read for its header and closed: the stand-in decodes nothing more from it.
		/// </summary>
		public static StandInVideoDecoder FromStream(Stream stream)
		{
			if (stream == null)
				return null;

			var header = new byte[HeaderSize];
			int read = 0;
			using (stream)
			{
				while (read < HeaderSize)
				{
					int count = stream.Read(header, read, HeaderSize - read);
					if (count <= 0)
						break;
					read += count;
				}
			}
			if (read < HeaderSize || !IsBinkMarker(header))
				return null;

			uint frames = ReadUInt32(header, 8);
			uint width = ReadUInt32(header, 20);
			uint height = ReadUInt32(header, 24);
			uint frameRate = ReadUInt32(header, 28);
			uint frameRateDiv = ReadUInt32(header, 32);
			uint flags = ReadUInt32(header, 36);
			if (width == 0 || height == 0 || frameRate == 0 || frameRateDiv == 0)
				return null;

			return new StandInVideoDecoder(new VideoDescription(width, height, frames, (float)frameRate / frameRateDiv,
				(flags & AlphaFlag) != 0));
		}

		public bool DecodeFrame(int frameNumber, VideoFrame frame)
		{
			if (_disposed || frame == null || frameNumber < 0 || frameNumber >= _description.TotalFrames)
				return false;
			// The planes stay as they were made: blank.
			frame.FrameNumber = frameNumber;
			return true;
		}

		public void Dispose()
		{
			_disposed = true;
		}

		// "BIK" (Bink 1) or "KB2" (Bink 2), then the format revision letter.
		private static bool IsBinkMarker(byte[] header)
		{
			return (header[0] == 'B' && header[1] == 'I' && header[2] == 'K') ||
				(header[0] == 'K' && header[1] == 'B' && header[2] == '2');
		}

		private static uint ReadUInt32(byte[] data, int offset)
		{
			return (uint)(data[offset] | data[offset + 1] << 8 | data[offset + 2] << 16 | data[offset + 3] << 24);
		}
	}
}
