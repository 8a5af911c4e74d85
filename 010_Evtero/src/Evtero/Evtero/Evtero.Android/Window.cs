/*
 * Connects the platform's frame loop to a GL view inside an activity. The constructor removes the
 * title bar and installs the view as content. Run subscribes to the view's frame events and starts
 * its loop. Update and render events are passed on only while the view's drawing surface is valid.
 */
using System;
using Android.App;
using Android.Views;
using OpenTK;

namespace Evtero.Android
{
	internal sealed class Window : IWindow
	{
		private readonly uint _rateDivider;
		private readonly Activity _activity;
		private readonly GLView _view;
		
		public event Action UpdateFrame;
		public event Action RenderFrame;

		public Window(Activity activity, GLView view, PlatformInitOptions options)
		{
			_rateDivider = options.RefreshRateDivider;
			_activity = activity;
			// On Android a window feature must be requested before SetContentView, so this call
			// comes first.
			_activity.Window.RequestFeature(WindowFeatures.NoTitle);

			_view = view;
			_activity.SetContentView(_view);
		}

		public Activity Activity
		{
			get
			{
				return _activity;
			}
		}

		void OnUpdateFrame(object sender, FrameEventArgs args)
		{
			// Frames that arrive while the surface is invalid are dropped, not queued.
			if (_view.Holder.Surface.IsValid)
				UpdateFrame();
		}

		void OnRenderFrame(object sender, FrameEventArgs args)
		{
			if (_view.Holder.Surface.IsValid)
				RenderFrame();
		}

		public void Run()
		{
			_view.UpdateFrame += OnUpdateFrame;
			_view.RenderFrame += OnRenderFrame;
			// The rate is 60 divided by the divider, so a divider of 2 gives 30 frames per second.
			_view.Run(60f / _rateDivider);
		}

		public void Pause()
		{
			_view.Pause();
		}

		public void Resume()
		{
			_view.Resume();
		}

		public uint RefreshRateDivider
		{
			get
			{
				return _rateDivider;
			}
		}

		public bool KeepScreenOn
		{
			set
			{
				if (value)
					_activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
				else
					_activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
			}
		}

		public bool Fullscreen
		{
			set
			{
				if (value)
					_activity.Window.AddFlags(WindowManagerFlags.Fullscreen);
				else
					_activity.Window.ClearFlags(WindowManagerFlags.Fullscreen);
			}
		}

		/// <summary>
		/// Detaches the view from its parent and removes the frame handlers that Run added; it does
		/// not dispose the view itself.
		/// </summary>
		public void Dispose()
		{
			var parent = _view.Parent as ViewGroup;
			if (parent != null)
				parent.RemoveView(_view);
			
			_view.UpdateFrame -= OnUpdateFrame;
			_view.RenderFrame -= OnRenderFrame;
		}
	}
}
