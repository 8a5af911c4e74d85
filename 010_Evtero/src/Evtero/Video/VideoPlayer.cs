/*
 * Plays an IVideoDecoder by advancing a fractional frame position on each frame pulse and decoding
 * the frame at that position only when CurrentFrame is read. _position is -1 until Start, playback
 * state is changed under _sync, and Done is raised only after the lock is released. Setting a new
 * decoder stops playback, resets the position and disposes the previous decoder and frame.
 */
using System;
using Evtero.Ext;

namespace Evtero.Video
{
	public class VideoPlayer : IDisposable
	{
		private readonly object _sync = new object();

		private readonly IPlatform _platform;

		private readonly IFramePulse _framePulse;

		private IVideoDecoder _decoder;

		private VideoFrame _frame;

		private float _position = -1f;

		private bool _playing;

		private bool _disposed;

		public event Action Done;

		public VideoPlayer(IPlatform platform, IFramePulse framePulse)
		{
			_platform = platform;
			_framePulse = framePulse;
			if (_framePulse != null)
				_framePulse.FramePulsate += OnFramePulse;
		}

		public bool Loop { get; set; }

		public IVideoDecoder VideoDecoder
		{
			get { return _decoder; }
			set
			{
				IVideoDecoder old;
				VideoFrame oldFrame;
				lock (_sync)
				{
					if (value == _decoder)
						return;
					old = _decoder;
					_decoder = value;
					_playing = false;
					_position = -1f;
					oldFrame = _frame;
					_frame = null;
				}
				old.DisposeIfNotNull();
				oldFrame.DisposeIfNotNull();
			}
		}

		public VideoFrame CurrentFrame
		{
			get
			{
				IVideoDecoder decoder;
				int frameNumber;
				lock (_sync)
				{
					decoder = _decoder;
					// The fractional position is truncated, e.g. 12.7 shows frame 12, and the
					// frame is decoded again only when that number changes.
					frameNumber = (int)_position;
					if (_disposed || decoder == null || _position < 0f)
						return null;
				}

				var description = decoder.Description;
				if (_frame == null || !_frame.Fits(description))
				{
					_frame.DisposeIfNotNull();
					_frame = null;
					// The frame is created on first use with the platform's graphics device and
					// recreated when the decoder's size or alpha layout differs.
					var device = _platform == null ? null : _platform.GraphicsDevice;
					if (device == null)
						return null;
					_frame = new VideoFrame(device, description);
				}
				if (_frame.FrameNumber != frameNumber && !decoder.DecodeFrame(frameNumber, _frame))
					return null;
				return _frame;
			}
		}

		public void Start(int frame = 0)
		{
			bool done;
			lock (_sync)
			{
				int total = _decoder == null ? 0 : (int)_decoder.Description.TotalFrames;
				done = total <= 0;
				if (done)
				{
					_playing = false;
				}
				else
				{
					// The start frame is clamped to [0, total − 1]; with no decoder or no frames
					// Done fires at once.
					_position = frame < 0 ? 0 : (frame >= total ? total - 1 : frame);
					_playing = true;
				}
			}
			if (done)
				RaiseDone();
		}

		public void Stop()
		{
			lock (_sync)
				_playing = false;
		}

		public bool IsPlaying
		{
			get { lock (_sync) return _playing; }
		}

		public void Resume()
		{
			bool start;
			lock (_sync)
			{
				// A player that was never started (position -1) starts from frame 0; otherwise
				// playing resumes from the stored position.
				start = _position < 0f;
				if (!start && _decoder != null)
					_playing = true;
			}
			if (start)
				Start();
		}

		public void Finish()
		{
			bool wasPlaying;
			lock (_sync)
			{
				wasPlaying = _playing;
				_playing = false;
				if (_decoder != null && _decoder.Description.TotalFrames > 0)
					_position = _decoder.Description.TotalFrames - 1;
			}
			if (wasPlaying)
				RaiseDone();
		}

		private void OnFramePulse(float elapsedMilliseconds)
		{
			bool done = false;
			lock (_sync)
			{
				if (!_playing || _decoder == null)
					return;

				var description = _decoder.Description;
				float total = description.TotalFrames;
				// Position advances by elapsed time times frame rate, e.g. 50 ms at 30 fps adds
				// 1.5 frames; past the end, looping wraps by the frame count (101.5 of 100 becomes
				// 1.5) and otherwise the last frame is held and Done fires once.
				if (description.FrameRate > 0f)
					_position += elapsedMilliseconds * description.FrameRate / 1000f;
				if (_position >= total)
				{
					if (Loop)
					{
						_position %= total;
					}
					else
					{
						_position = total - 1;
						_playing = false;
						done = true;
					}
				}
			}
			if (done)
				RaiseDone();
		}

		private void RaiseDone()
		{
			var handler = Done;
			if (handler != null)
				handler();
		}

		public void Dispose()
		{
			IVideoDecoder decoder;
			lock (_sync)
			{
				if (_disposed)
					return;
				_disposed = true;
				_playing = false;
				decoder = _decoder;
				_decoder = null;
			}
			if (_framePulse != null)
				_framePulse.FramePulsate -= OnFramePulse;
			decoder.DisposeIfNotNull();
			_frame.DisposeIfNotNull();
			_frame = null;
		}
	}
}
