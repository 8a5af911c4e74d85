/*
 * Caches decoded frames of one decoder and decodes ahead: GetFrame returns the requested frame and
 * also fills the following frames, up to the buffer level, into a pool of VideoFrame objects that
 * it reuses. Pool entries are matched by FrameNumber, so replacing the decoder marks all of them
 * -1 and no frame of the old video is returned.
 */
using System;
using System.Collections.Generic;
using Evtero.Ext;
using Evtero.Graphics;

namespace Evtero.Video
{
	public sealed class VideoFrameSource : IDisposable
	{
		public static int DefaultVideoBufferLevel = 5;

		private readonly IGraphicsDevice _device;

		private readonly int _bufferLevel;

		private readonly List<VideoFrame> _frames = new List<VideoFrame>();

		private IVideoDecoder _decoder;

		public VideoFrameSource(IGraphicsDevice device)
		{
			_device = device;
			// The buffer level is read from the static default at construction and is at least 1;
			// later changes to the default only affect new sources.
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
				foreach (var frame in _frames)
					frame.FrameNumber = -1;
			}
		}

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
			// E.g. buffer level 5, request 10, total 12: frames 10 and 11 are ensured; a decode
			// failure stops the read-ahead, and if it hits the requested frame null is returned.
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

		private VideoFrame TakeFree(int firstWanted, VideoDescription description)
		{
			for (int i = 0; i < _frames.Count; i++)
			{
				var frame = _frames[i];
				// A slot is free when its frame number lies outside the window starting at the
				// requested frame, which includes -1; a free slot of the wrong size or alpha
				// layout is recreated.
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
