namespace Evtero.Video
{
	/// <summary>
	/// What a video decoder tells of its video: the frame size in pixels, how many frames it has, how many it shows a
	/// second, and whether its frames carry an alpha plane. Frames are planar YUV (a full-size Y plane, half-size
	/// U and V planes, and a full-size A plane when HasAlpha), the form YUVConversion draws.
	/// </summary>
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

		/// <summary>Frames a second.</summary>
		public float FrameRate { get; private set; }

		public bool HasAlpha { get; private set; }

		/// <summary>How long the video plays once, in milliseconds.</summary>
		public float Duration
		{
			get { return FrameRate > 0f ? TotalFrames / FrameRate * 1000f : 0f; }
		}
	}
}
