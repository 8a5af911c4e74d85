/*
 * Adapts a Bink file to IVideoDecoder: FromStream opens the file and returns null when
 * BinkFile.Open does, the constructor copies size, frame count, rate and alpha flag into a
 * VideoDescription, and DecodeFrame asks the file to process a frame and stamps its number on the
 * target.
 */
using System.IO;
using Bink;

namespace Evtero.Video
{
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
