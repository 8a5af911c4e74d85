/*
 * Contract for decoders that describe a video and fill VideoFrame objects on request.
 */
using System;

namespace Evtero.Video
{
	public interface IVideoDecoder : IDisposable
	{
		VideoDescription Description { get; }

		bool DecodeFrame(int frameNumber, VideoFrame frame);
	}
}
