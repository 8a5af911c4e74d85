using System;
using System.Collections.Generic;
using Evtero.Ext;
using Evtero.Graphics;

namespace Evtero.Video
{
	/// <summary>
	/// Decoded video frames handed to a video sprite by number (VideoSpriteSceneObject.Frame): it decodes the frame
	/// asked for and the ones after it, keeping up to DefaultVideoBufferLevel (as it was when the source was made)
	/// decoded frames, reusing the planes of those that fell behind. The decoder is not the source's own: sprites of
	/// the same video share one (SceneObjectsOptimizer), and whoever replaces it disposes it.
	/// </summary>
	public sealed class VideoFrameSource : IDisposable
	{
		/// <summary>
		/// How many decoded frames a frame source keeps, the one shown and those after it (lower on devices short of
		/// memory).
		/// </summary>
		public static int DefaultVideoBufferLevel = 5;

		private readonly IGraphicsDevice _device;

		private readonly int _bufferLevel;

		private readonly List<VideoFrame> _frames = new List<VideoFrame>();

		private IVideoDecoder _decoder;

		public VideoFrameSource(IGraphicsDevice device)
		{
			_device = device;
			_bufferLevel = Math.Max(1, DefaultVideoBufferLevel);
		}

		public IVideoDecoder Decoder
		{
			get { return _decoder; }
			set
			{
				if (value == _decoder)
					return;
				_decoder = value;
				// What the frames hold was decoded from the other video.
				foreach (var frame in _frames)
					frame.FrameNumber = -1;
			}
		}

		/// <summary>
		/// Frame <paramref name="frameNumber"/> of the video (kept within its frames); null when there is no decoder,
		/// no frame, or no graphics device.
		/// </summary>
		public VideoFrame GetFrame(int frameNumber)
		{
			var decoder = _decoder;
			if (decoder == null || _device == null)
				return null;

			var description = decoder.Description;
			int total = (int)description.TotalFrames;
			if (total <= 0)
				return null;
			if (frameNumber < 0)
				frameNumber = 0;
			else if (frameNumber >= total)
				frameNumber = total - 1;

			VideoFrame shown = null;
			for (int number = frameNumber; number < frameNumber + _bufferLevel && number < total; number++)
			{
				var frame = Find(number);
				if (frame == null)
				{
					frame = TakeFree(frameNumber, description);
					if (!decoder.DecodeFrame(number, frame))
					{
						frame.FrameNumber = -1;
						break;
					}
				}
				if (number == frameNumber)
					shown = frame;
			}
			return shown;
		}

		private VideoFrame Find(int frameNumber)
		{
			foreach (var frame in _frames)
			{
				if (frame.FrameNumber == frameNumber)
					return frame;
			}
			return null;
		}

		// A frame holding none of the frames from firstWanted on that the source keeps, fitted to the description.
		private VideoFrame TakeFree(int firstWanted, VideoDescription description)
		{
			for (int i = 0; i < _frames.Count; i++)
			{
				var frame = _frames[i];
				if (frame.FrameNumber < firstWanted || frame.FrameNumber >= firstWanted + _bufferLevel)
				{
					if (!frame.Fits(description))
					{
						frame.Dispose();
						frame = new VideoFrame(_device, description);
						_frames[i] = frame;
					}
					frame.FrameNumber = -1;
					return frame;
				}
			}
			var made = new VideoFrame(_device, description);
			_frames.Add(made);
			return made;
		}

		public void Dispose()
		{
			foreach (var frame in _frames)
				frame.DisposeIfNotNull();
			_frames.Clear();
			_decoder = null;
		}
	}
}
