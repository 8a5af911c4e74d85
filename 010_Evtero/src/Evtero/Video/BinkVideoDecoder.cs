using System;
using System.IO;
using Bink;

namespace Evtero.Video
{
	/// <summary>
	/// The decoder of the machines' Bink videos (.bik), over RAD's Bink library (stubs/Bink stands in for the native one):
	/// the video's size, frame count, frame rate and alpha plane from the file, and each frame decoded into the
	/// VideoFrame's planes.
	/// </summary>
	public sealed class BinkVideoDecoder : IVideoDecoder
	{
		private readonly BinkFile _file;

		private readonly VideoDescription _description;

		private BinkVideoDecoder(BinkFile file)
		{
			_file = file;
			_description = new VideoDescription(file.Width, file.Height, file.Frames, file.FrameRate, file.HasAlpha);
		}

		public VideoDescription Description
		{
			get { return _description; }
		}

		/// <summary>A decoder for the Bink file in <paramref name="stream"/>, or null when the stream holds no Bink video.</summary>
		public static BinkVideoDecoder FromStream(Stream stream)
		{
			var file = BinkFile.Open(stream);
			return file == null ? null : new BinkVideoDecoder(file);
		}

		public bool DecodeFrame(int frameNumber, VideoFrame frame)
		{
			if (frame == null || !_file.DoFrame(frameNumber))
				return false;
			frame.FrameNumber = frameNumber;
			return true;
		}

		public void Dispose()
		{
			_file.Close();
		}
	}
}
