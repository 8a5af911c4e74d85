/*
 * Immutable video properties; Duration is in milliseconds, e.g. 300 frames at 30 fps gives 10000,
 * and a zero or negative frame rate gives 0 instead of dividing by it.
 */
namespace Evtero.Video
{
	public sealed class VideoDescription
	{
		public VideoDescription(uint frameWidth, uint frameHeight, uint totalFrames, float frameRate, bool hasAlpha)
		{
			FrameWidth = frameWidth;
			FrameHeight = frameHeight;
			TotalFrames = totalFrames;
			FrameRate = frameRate;
			HasAlpha = hasAlpha;
		}

		public uint FrameWidth { get; private set; }

		public uint FrameHeight { get; private set; }

		public uint TotalFrames { get; private set; }

		public float FrameRate { get; private set; }

		public bool HasAlpha { get; private set; }

		public float Duration
		{
			get { return FrameRate > 0f ? TotalFrames / FrameRate * 1000f : 0f; }
		}
	}
}
