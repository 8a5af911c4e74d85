using System;

namespace Evtero.Video
{
	/// <summary>
	/// A decoder of one video (made by the platform: IContentProvidersFactory.GetVideoDecoder). It decodes any of its
	/// frames into a VideoFrame made for its description; players and frame sources share it.
	/// </summary>
	public interface IVideoDecoder : IDisposable
	{
		VideoDescription Description { get; }

		/// <summary>
		/// Decodes frame <paramref name="frameNumber"/> (0 .. TotalFrames - 1) into <paramref name="frame"/>'s planes.
		/// False when there is no such frame or the decoder is disposed; the frame is then left as it was.
		/// </summary>
		bool DecodeFrame(int frameNumber, VideoFrame frame);
	}
}
