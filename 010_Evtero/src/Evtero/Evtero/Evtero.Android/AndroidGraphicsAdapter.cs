/*
 * Bridges an Android GLView to the engine's IGraphicsAdapter. It forwards the view's context
 * creation and loss, surface size changes and frame callbacks as AdapterReady, AdapterLost,
 * DisplayModeChange and BeginFrame, and updates Status to match. Until SetView attaches a view,
 * the adapter reports Lost, a 60 Hz refresh rate and a portrait mode built from the screen size.
 * SupportedOrientation is stored, and applied to the view's Activity whenever both exist.
 */
using System;
using Android.Content;
using Android.Views;
using Evtero.Graphics;
using OpenTK;

namespace Evtero.Android
{
	public sealed class AndroidGraphicsAdapter : IGraphicsAdapter, IDisposable
	{
		private readonly Size _screenSize;
		private GLView _view;
		private DisplayMode _displayMode;

		public AndroidGraphicsAdapter(Size screenSize)
		{
			_screenSize = screenSize;
			// This mode is used until SetView or a surface size change replaces it.
			_displayMode = new DisplayMode(screenSize.Width, screenSize.Height, ScreenOrientation.PortraitUp, 8);
			Status = GraphicsAdapterStatus.Lost;
			ScreenRefreshRate = 60f;
		}

		public event Action AdapterReady;

		public event Action AdapterLost;

		public event Action<DisplayMode> DisplayModeChange;

		public event Action BeginFrame;

		public event Action SwappingBuffers;

		public GraphicsAdapterStatus Status { get; private set; }

		public RenderingApi RenderingApi
		{
			get { return RenderingApi.OpenGLES2; }
		}

		public Size ScreenSize
		{
			get { return _screenSize; }
		}

		public float ScreenRefreshRate { get; private set; }

		public DisplayMode CurrentDisplayMode
		{
			get { return _displayMode; }
		}

		private ScreenOrientation _supportedOrientation = ScreenOrientation.All;

		public ScreenOrientation SupportedOrientation
		{
			get { return _supportedOrientation; }
			set
			{
				_supportedOrientation = value;
				ApplySupportedOrientation();
			}
		}

		private void ApplySupportedOrientation()
		{
			// Orientation can be applied only when the view's context is an Activity; otherwise
			// the stored value waits for a later SetView.
			var activity = _view == null ? null : _view.Context as global::Android.App.Activity;
			if (activity == null)
				return;

			// Any overlapping bit counts: a value with only portrait bits maps to SensorPortrait,
			// one with both kinds to Sensor, and one with neither to Unspecified.
			bool portrait = (_supportedOrientation & ScreenOrientation.PortraitSensor) != 0;
			bool landscape = (_supportedOrientation & ScreenOrientation.LandscapeSensor) != 0;
			activity.RequestedOrientation = portrait && landscape
				? global::Android.Content.PM.ScreenOrientation.Sensor
				: portrait
					? global::Android.Content.PM.ScreenOrientation.SensorPortrait
					: landscape
						? global::Android.Content.PM.ScreenOrientation.SensorLandscape
						: global::Android.Content.PM.ScreenOrientation.Unspecified;
		}

		public void SetView(GLView view)
		{
			// Detaching first means the handlers of an earlier view no longer drive this adapter.
			Unsubscribe();
			_view = view;
			_displayMode = view.DisplayMode;

			var windowManager = view.Context.GetSystemService(Context.WindowService) as IWindowManager;
			if (windowManager != null)
				ScreenRefreshRate = windowManager.DefaultDisplay.RefreshRate;

			view.ContextCreated += OnContextCreated;
			view.ContextLost += OnContextLost;
			view.SurfaceSizeChanged += OnSurfaceSizeChanged;
			view.RenderFrame += OnRenderFrame;
			ApplySupportedOrientation();
			// If the view already has a context, Status becomes Normal and AdapterReady fires now,
			// instead of waiting for a ContextCreated event.
			if (view.HasContext)
				OnContextCreated();
		}

		public void SwapBuffers()
		{
			// Listeners run before the swap, even when no view is attached.
			SwappingBuffers?.Invoke();
			if (_view != null)
				_view.SwapBuffers();
		}

		private void OnContextCreated()
		{
			Status = GraphicsAdapterStatus.Normal;
			AdapterReady?.Invoke();
		}

		private void OnContextLost()
		{
			Status = GraphicsAdapterStatus.Lost;
			AdapterLost?.Invoke();
		}

		private void OnSurfaceSizeChanged(DisplayMode mode)
		{
			_displayMode = mode;
			DisplayModeChange?.Invoke(mode);
		}

		private void OnRenderFrame(object sender, FrameEventArgs e)
		{
			BeginFrame?.Invoke();
		}

		private void Unsubscribe()
		{
			if (_view == null)
				return;

			_view.ContextCreated -= OnContextCreated;
			_view.ContextLost -= OnContextLost;
			_view.SurfaceSizeChanged -= OnSurfaceSizeChanged;
			_view.RenderFrame -= OnRenderFrame;
			_view = null;
		}

		public void Dispose()
		{
			Unsubscribe();
			// Clearing the events drops every subscriber, so the disposed adapter holds no
			// references to them.
			AdapterReady = null;
			AdapterLost = null;
			DisplayModeChange = null;
			BeginFrame = null;
			SwappingBuffers = null;
		}
	}
}
