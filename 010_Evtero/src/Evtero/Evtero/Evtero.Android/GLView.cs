/*
 * Drives a frame loop on a SurfaceView through an Android Handler. Run sets the interval and posts
 * a runnable, and each OnFrame raises UpdateFrame then RenderFrame with the seconds since the
 * previous frame, then posts itself again. Surface callbacks track whether a drawing context
 * exists, and frames skip the events while it does not. Surface size changes update the
 * DisplayMode and GL viewport, and Pause, Resume and Dispose stop or restart the posted runnable.
 */
using System;
using System.Diagnostics;
using Android.Content;
using Android.OS;
using Android.Views;
using Evtero.Graphics;
using OpenTK;
using OpenTK.Graphics.ES20;

namespace Evtero.Android
{
	public class GLView : SurfaceView, ISurfaceHolderCallback
	{
		private readonly Handler _handler = new Handler();
		private readonly Stopwatch _clock = new Stopwatch();
		private readonly Java.Lang.Runnable _frame;
		private DisplayMode _displayMode;
		private long _frameInterval;
		private TimeSpan _lastFrame;
		private bool _running;
		private bool _paused;
		private bool _disposed;

		public GLView(Context context, DisplayMode displayMode)
			: base(context)
		{
			_displayMode = displayMode;
			_frame = new Java.Lang.Runnable(OnFrame);
			Holder.AddCallback(this);
		}

		public event Action ContextCreated;

		public event Action ContextLost;

		public event Action<DisplayMode> SurfaceSizeChanged;

		public event EventHandler<FrameEventArgs> UpdateFrame;

		public event EventHandler<FrameEventArgs> RenderFrame;

		public DisplayMode DisplayMode
		{
			get { return _displayMode; }
		}

		public bool HasContext { get; private set; }

		public void Run(double updatesPerSecond)
		{
			// Milliseconds between frames, at least 1: 60 updates per second gives round(16.67) =
			// 17 ms.
			_frameInterval = Math.Max(1, (long)Math.Round(1000.0 / updatesPerSecond));
			_running = true;
			_clock.Restart();
			_lastFrame = TimeSpan.Zero;
			Schedule();
		}

		public void Pause()
		{
			_paused = true;
			_handler.RemoveCallbacks(_frame);
		}

		public void Resume()
		{
			if (!_paused)
				return;

			_paused = false;
			// The stopwatch keeps running while paused, so moving _lastFrame up keeps the paused
			// time out of the next frame's delta.
			_lastFrame = _clock.Elapsed;
			Schedule();
		}

		public void SwapBuffers()
		{
			if (HasContext)
				GL.Flush();
		}

		private void Schedule()
		{
			if (_running && !_paused && !_disposed)
			{
				// Removing first leaves at most one pending frame, so repeated Run or Resume calls
				// do not stack up loops.
				_handler.RemoveCallbacks(_frame);
				_handler.PostDelayed(_frame, _frameInterval);
			}
		}

		private void OnFrame()
		{
			if (!_running || _paused || _disposed)
				return;

			TimeSpan now = _clock.Elapsed;
			var args = new FrameEventArgs((now - _lastFrame).TotalSeconds);
			_lastFrame = now;

			if (HasContext)
			{
				UpdateFrame?.Invoke(this, args);
				RenderFrame?.Invoke(this, args);
			}
			// The delay is posted after the handlers finish, so the real period is the frame's
			// work plus the interval.
			Schedule();
		}

		void ISurfaceHolderCallback.SurfaceCreated(ISurfaceHolder holder)
		{
			HasContext = true;
			ContextCreated?.Invoke();
		}

		void ISurfaceHolderCallback.SurfaceChanged(ISurfaceHolder holder, global::Android.Graphics.Format format, int width, int height)
		{
			_displayMode = new DisplayMode(width, height, _displayMode.Orientation, _displayMode.StencilBits);
			GL.Viewport(0, 0, width, height);
			SurfaceSizeChanged?.Invoke(_displayMode);
		}

		void ISurfaceHolderCallback.SurfaceDestroyed(ISurfaceHolder holder)
		{
			if (!HasContext)
				return;

			HasContext = false;
			ContextLost?.Invoke();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !_disposed)
			{
				_disposed = true;
				_running = false;
				_handler.RemoveCallbacks(_frame);
				Holder.RemoveCallback(this);
			}
			base.Dispose(disposing);
		}
	}
}
