namespace Evtero.Video
{
	/// <summary>
	/// Decoded video frames handed to a video sprite. Only its buffer setting stands here: the frame source itself
	/// (decoder, GetFrame) waits on Evtero.Video.IVideoDecoder, which the first commit lacks.
	/// </summary>
	public sealed class VideoFrameSource
	{
		/// <summary>
		/// How many decoded frames a frame source keeps ahead of the one shown (lower on devices short of memory).
		/// </summary>
		public static int DefaultVideoBufferLevel = 5;
	}
}
