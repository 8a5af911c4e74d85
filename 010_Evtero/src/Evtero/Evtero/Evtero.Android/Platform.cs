/*
 * Owns every Android subsystem the game uses. The constructor registers media providers, captures
 * the current thread as the game thread, and subscribes to the graphics adapter's ready event.
 * Initialize then creates the file system, content factory, touch and audio devices, GL view,
 * input manager and window, and hands the view to the adapter. When the adapter first reports
 * ready, the OpenGL device is created and the stored callback runs. Dispose releases each
 * subsystem that was created.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Evtero.Android.Audio;
using Evtero.Android.Content;
using Evtero.Android.Input;
using Evtero.Audio;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Internal.OpenGL;
using Evtero.Storage;
using Evtero.Video;

namespace Evtero.Android
{
	public sealed partial class Platform : IPlatform
	{
		private readonly IThreadEnvironment _gameThreadEnvironment;
		/// <summary>
		/// Created with the object, so LoadingThreadEnvironment is available even before Initialize
		/// runs.
		/// </summary>
		private readonly LoadingThread _loadingThread = new LoadingThread("Evtero loading");
		private readonly AndroidGraphicsAdapter _adapter;

		private bool _initialized;
		private IGraphicsDevice _device;
		private Evtero.Android.GLView _view;
		private readonly AndroidActivity _activity;
		private Window _window;
		private IFileSystem _fileSystem;
		private IContentProvidersFactory _contentDataFactory;
		private AndroidTouchPanel _touchPanel;
		private InputManager _inputManager;
		private AndroidAudioDevice _audioDevice;

		private Action _initializeCallback;
		private AndroidInitOptions _options;

		private bool _isDisposed;

		public Platform(AndroidActivity activity, Size screenSize)
		{
			// Re-enabled here because Dispose sets it to disabled.
			ContextMarshaller.Disabled = false;
			Evtero.Media.MediaProviders.Of(this).Register(typeof(Evtero.Polyline.IResourceProvider), new Evtero.Polyline.JsonPolylineSheetProvider());
			Evtero.Media.MediaProviders.Of(this).Register(typeof(Evtero.Media.IAudioDecoderProvider), new Evtero.Audio.Ogg.OggAudioDecoderProvider());

			_activity = activity;
			// Must run on the UI thread; TaskScheduler.FromCurrentSynchronizationContext throws
			// when the current thread has no synchronization context.
			_gameThreadEnvironment = new ThreadEnvironment(SynchronizationContext.Current, TaskScheduler.FromCurrentSynchronizationContext(), Thread.CurrentThread.ManagedThreadId);

			_adapter = new AndroidGraphicsAdapter(screenSize);
			_adapter.AdapterReady += OnAdapterReady;
			ApplyDeviceSpecificParams();	
		}

		/// <summary>
		/// On one device model, matched ignoring case, the default video buffer level is set to 3.
		/// </summary>
		private static void ApplyDeviceSpecificParams()
		{
			var model = Build.Model;
			if (string.Equals(model, "HTC Desire S", StringComparison.OrdinalIgnoreCase))
			{
				VideoFrameSource.DefaultVideoBufferLevel = 3;
			}
		}

		/// <summary>
		/// The _initialized flag makes later ready events do nothing. The device and static index
		/// buffer are set up before the callback, so the activity's OnPlatformInitialized sees a
		/// non-null GraphicsDevice.
		/// </summary>
		void OnAdapterReady()
		{
			if (!_initialized)
			{
				_device = new OpenGL20GraphicsDevice(_adapter);
				StaticIndexBuffer.Initialize(_device);
				_initialized = true;

				if (_initializeCallback != null)
					_initializeCallback();
			}
		}

		public PlatformInitOptions Options
		{
			// Before Initialize, each read returns a fresh default options object.
			get { return _options ?? new AndroidInitOptions(); }
		}

		public AndroidActivity Activity
		{
			get
			{
				return _activity;
			}
		}

		public GLView View
		{
			get
			{
				return _view;
			}
		}

		public void Initialize(AndroidInitOptions initOptions, Action initializeCallBack)
		{
			_initializeCallback = initializeCallBack;
			_options = initOptions;

			_fileSystem = new FileSystem(_activity);
			_contentDataFactory = new AndroidContentProviderFactory(this);
			_touchPanel = new AndroidTouchPanel();

			// The view must exist before the input manager and window, both of which take it.
			// SetView follows view creation so the adapter can later raise AdapterReady.
			_audioDevice = new AndroidAudioDevice(_activity, initOptions.SoundSources);

			_view = new GLView(_activity, initOptions.DisplayMode);
			_inputManager = new InputManager(_activity, _view);

			_adapter.SetView(_view);
			_window = new Window(_activity, _view, initOptions);
		}

		public IGraphicsDevice GraphicsDevice
		{
			get
			{
				return _device;
			}
		}

		public IWindow Window
		{
			get
			{
				return _window;
			}
		}

		public IGraphicsAdapter DefaultGraphicsAdapter
		{
			get
			{
				return _adapter;
			}
		}

		public IContentProvidersFactory ContentProviderFactory
		{
			get
			{
				return _contentDataFactory;
			}
		}

		public TouchPanel TouchPanel
		{
			get
			{
				return _touchPanel;
			}
		}

		public IFileSystem FileSystem
		{
			get
			{
				return _fileSystem;
			}
		}

		public IThreadEnvironment GameThreadEnvironment
		{
			get
			{
				return _gameThreadEnvironment;
			}
		}

		public IThreadEnvironment LoadingThreadEnvironment
		{
			get
			{
				return _loadingThread;
			}
		}

		public IInputManager InputManager
		{
			get
			{
				return _inputManager;
			}
		}

		public AudioDevice AudioDevice
		{
			get
			{
				return _audioDevice;
			}
		}

		public bool IsDisposed
		{
			get
			{
				return _isDisposed;
			}
		}

		public void Dispose()
		{
			// The flag and the marshaller switch come first. Null checks cover members that
			// Initialize never created; the loading thread always exists.
			_isDisposed = true;
			ContextMarshaller.Disabled = true;
			if (_fileSystem != null)
				_fileSystem.Dispose();

			if (_touchPanel != null)
				_touchPanel.Dispose();

			if (_inputManager != null)
				_inputManager.Dispose();

			if (_window != null)
				_window.Dispose();

			if (_adapter != null)
				_adapter.Dispose();

			if (_device != null)
				_device.Dispose();

			if (_view != null)
				(_view as IDisposable).Dispose();

			if (_audioDevice != null)
				_audioDevice.Dispose();

			_loadingThread.Dispose();
		}
	}
}
