/*
 * Runs a game loop over a list of components. Run initializes them, creates rendering support when
 * a graphics device exists, then hooks the platform window's update and render callbacks. Each
 * update measures elapsed time from a stopwatch, scales it by TimeMultiplicator and builds a
 * GameTime. It then runs next-frame actions, the two pulse events, enabled components in
 * UpdateOrder and the pulser pass. Each render draws visible components in DrawOrder between one
 * sprite batch Begin and End, reusing the GameTime of the last update. Components added later are
 * initialized and loaded to match how far the game has started.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Evtero.Graphics;

namespace Evtero
{
	public class Game : IFramePulse, IDisposable
	{
		private readonly IPlatform _platform;
		private readonly GameComponentCollection<GameComponent> _components;
		private readonly NextFrameActionPass _nextFrameActionPass = new NextFrameActionPass();
		private readonly Stopwatch _clock = new Stopwatch();
		private TimeSpan _totalTime;
		private TimeSpan _lastClockTime;
		/// <summary>
		/// Written by UpdateFrame and reused by RenderFrame; it is GameTime.Zero until the first
		/// update.
		/// </summary>
		private GameTime _currentTime = GameTime.Zero;
		private SpriteBatchManager _batchManager;
		private RenderContext _renderContext;
		private bool _running;
		private readonly PulserPass _pulserPass = new PulserPass();
		private readonly DisposeCollector _disposeCollector = new DisposeCollector();
		private readonly RenderTargetPass _renderTargetPass = new RenderTargetPass(4);

		public Random Random { get; } = new Random();

		/// <summary>
		/// Incremented once per update, so the first update is frame 1.
		/// </summary>
		protected long _frameUid;

		public Game(IPlatform platform)
		{
			_platform = platform;
			_components = new GameComponentCollection<GameComponent>();
			_components.ComponentAdded += OnComponentAdded;
			_components.ComponentRemoved += OnComponentRemoved;
		}

		public event Action<GameTime> FramePulsate;

		/// <summary>
		/// Backing delegate for the IFramePulse event, which receives the frame's elapsed
		/// milliseconds as a float instead of a GameTime.
		/// </summary>
		private Action<float> _framePulsateMilliseconds;

		event Action<float> IFramePulse.FramePulsate
		{
			add { _framePulsateMilliseconds += value; }
			remove { _framePulsateMilliseconds -= value; }
		}

		public event Action Paused;

		public event Action Resumed;

		public IPlatform Platform
		{
			get { return _platform; }
		}

		public IGraphicsDevice GraphicsDevice
		{
			get { return _platform == null ? null : _platform.GraphicsDevice; }
		}

		public IGraphicsAdapter GraphicsAdapter
		{
			get { return _platform == null ? null : _platform.DefaultGraphicsAdapter; }
		}

		public Evtero.Platform.IGameView GameView
		{
			get { return GraphicsAdapter; }
		}

		public IThreadEnvironment GameThreadEnvironment
		{
			get { return _platform == null ? null : _platform.GameThreadEnvironment; }
		}

		public RenderSupport RenderSupport { get; private set; }

		public RenderContext RenderContext
		{
			get { return _renderContext; }
		}

		private Evtero.Graphics.RenderFilters.EffectRegistrator _effectRegistrator;

		public Evtero.Graphics.RenderFilters.EffectRegistrator EffectRegistrator
		{
			get
			{
				if (_effectRegistrator == null)
				{
					var registrator = new Evtero.Graphics.RenderFilters.EffectRegistrator();
					// The lambda reads RenderSupport each time it builds an effect, not once at
					// registration.
					registrator.RegisterEffect(types => new Evtero.Graphics.RenderFilters.Joint(RenderSupport, types),
						typeof(IBrightness), typeof(IContrast), typeof(ISaturation), typeof(IHue), typeof(IColorModulation),
						typeof(IColorOffset), typeof(IMask), typeof(IYUVConversion), typeof(IMultiTexture));
					_effectRegistrator = registrator;
				}
				return _effectRegistrator;
			}
		}

		public RectangleF GetCurrentProjection()
		{
			return GraphicsDevice == null ? RectangleF.Empty : Rectangle.ToRectangleF(GraphicsDevice.CoordinateSystem);
		}

		/// <summary>
		/// Prefers the default rasterizer context's viewport, falls back to the device viewport,
		/// and returns a default ViewPort when there is no device.
		/// </summary>
		public ViewPort GetCurrentViewPort()
		{
			if (RenderSupport != null && RenderSupport.DefaultRasterizerContext != null)
				return RenderSupport.DefaultRasterizerContext.ViewPort;
			if (GraphicsDevice == null)
				return default(ViewPort);
			Rectangle view = GraphicsDevice.ViewPort;
			return new ViewPort(view.X, view.Y, view.Width, view.Height);
		}

		public IFramePulse FramePulse
		{
			get { return this; }
		}

		public PulserPass PulserPass
		{
			get { return _pulserPass; }
		}

		public DisposeCollector DisposeCollector
		{
			get { return _disposeCollector; }
		}

		public System.Runtime.CompilerServices.ConditionalWeakTable<object, List<IDisposable>> DisposableOwnershipTable
		{
			get { return _disposeCollector.Owned; }
		}

		public Evtero.Media.MediaProviders MediaProviders
		{
			get { return Evtero.Media.MediaProviders.Of(_platform); }
		}

		public AudioSupport AudioSupport
		{
			get { return AudioSupport.Of(_platform); }
		}

		public RenderTargetPass RenderTargetPass
		{
			get { return _renderTargetPass; }
		}

		public NextFrameActionPass NextFrameActionPass
		{
			get { return _nextFrameActionPass; }
		}

		public IReadOnlyGameComponentCollection<GameComponent> Components
		{
			get { return _components; }
		}

		public IReadOnlyList<GameComponent> Children
		{
			get { return _components.All; }
		}

		public TimeSpan TotalTime
		{
			get { return _totalTime; }
		}

		public long FrameUid
		{
			get { return _frameUid; }
		}

		private int _timeMultiplicator = 1;

		public int TimeMultiplicator
		{
			get { return _timeMultiplicator; }
			// Values below 1 become 1, so 0 or -3 leave time unscaled; time can only be sped up by
			// whole multiples.
			set { _timeMultiplicator = Math.Max(1, value); }
		}

		public bool IsInitialized { get; private set; }

		public bool IsPaused { get; private set; }

		public bool IsDisposed { get; private set; }

		public void AddComponent(GameComponent component)
		{
			_components.Add(component);
		}

		public void RemoveComponent(GameComponent component)
		{
			RemoveComponent(component, ComponentRemoveMode.Deinitialize);
		}

		public void RemoveComponent(GameComponent component, ComponentRemoveMode mode)
		{
			_components.Remove(component, mode);
		}

		public void ExecuteOnNextFrame(Action action)
		{
			_nextFrameActionPass.Add(action);
		}

		/// <summary>
		/// The task completes after the action runs in the next update's next-frame pass, and
		/// faults with the action's exception if it throws.
		/// </summary>
		public Task MarshalAsync(Action action)
		{
			var completion = new TaskCompletionSource<bool>();
			ExecuteOnNextFrame(() =>
			{
				try
				{
					action();
					completion.SetResult(true);
				}
				catch (Exception e)
				{
					completion.SetException(e);
				}
			});
			return completion.Task;
		}

		public void Run()
		{
			if (_running)
				return;

			_running = true;
			_clock.Start();
			// The clock starts before Initialize, so the first update's elapsed time includes
			// initialization and content loading.
			_lastClockTime = _clock.Elapsed;
			Initialize();
			LoadGfxContent();

			// Without a window nothing is hooked, and UpdateFrame and RenderFrame must be called
			// directly.
			IWindow window = _platform == null ? null : _platform.Window;
			if (window != null)
			{
				window.UpdateFrame += UpdateFrame;
				window.RenderFrame += RenderFrame;
				window.Run();
			}
		}

		protected virtual void Initialize()
		{
			IsInitialized = true;
			IReadOnlyList<GameComponent> all = _components.All;
			for (int i = 0; i < all.Count; i++)
				all[i].Initialize();
		}

		protected virtual void LoadGfxContent()
		{
			// Graphics support is created once; later calls only reload each drawable component's
			// content.
			if (GraphicsDevice != null && RenderSupport == null)
			{
				RenderSupport = new RenderSupport(GraphicsDevice);
				_batchManager = new SpriteBatchManager(RenderSupport);
				_renderContext = new RenderContext(_batchManager);
			}

			IReadOnlyList<GameComponent> all = _components.All;
			for (int i = 0; i < all.Count; i++)
			{
				IDrawable drawable = all[i] as IDrawable;
				if (drawable != null)
					drawable.LoadGfxContent();
			}
		}

		public void UpdateFrame()
		{
			if (IsDisposed || IsPaused)
				return;

			TimeSpan now = _clock.Elapsed;
			TimeSpan elapsed = now - _lastClockTime;
			_lastClockTime = now;
			// Scaling works by ticks: 16 ms elapsed with a multiplicator of 3 adds 48 ms to
			// TotalTime and ElapsedTime.
			if (_timeMultiplicator != 1)
				elapsed = TimeSpan.FromTicks(elapsed.Ticks * _timeMultiplicator);
			_totalTime += elapsed;
			_frameUid++;
			_currentTime = new GameTime(_frameUid, elapsed, _totalTime);

			OnUpdateFrame(_currentTime);
		}

		public void RenderFrame()
		{
			// _batchManager stays null until LoadGfxContent has found a graphics device, so no
			// rendering happens without one.
			if (IsDisposed || IsPaused || _batchManager == null)
				return;

			_renderTargetPass.Do(_currentTime);
			_batchManager.Begin();
			OnRenderFrame(_currentTime, _batchManager);
			_batchManager.End();
		}

		protected virtual void OnUpdateFrame(GameTime time)
		{
			// Queued actions run first, so pulse listeners and components see their changes in the
			// same update.
			_nextFrameActionPass.Do();

			if (FramePulsate != null)
				FramePulsate(time);
			if (_framePulsateMilliseconds != null)
				_framePulsateMilliseconds((float)time.ElapsedTime.TotalMilliseconds);

			// Updateable builds a fresh sorted array on each call, so components added or removed
			// during Update do not disturb this loop.
			IUpdateable[] items = _components.Updateable;
			for (int i = 0; i < items.Length; i++)
				items[i].Update(time);

			_pulserPass.Pulsate((float)time.ElapsedTime.TotalMilliseconds);
		}

		protected virtual void OnRenderFrame(GameTime time, SpriteBatchManager manager)
		{
			IDrawable[] items = _components.Drawable;
			for (int i = 0; i < items.Length; i++)
				items[i].Draw(time, manager);
		}

		public virtual void Pause()
		{
			if (IsPaused)
				return;

			IsPaused = true;
			// Stopping the clock keeps paused time out of the first elapsed value after Resume.
			_clock.Stop();
			if (_platform != null && _platform.Window != null)
				_platform.Window.Pause();
			if (Paused != null)
				Paused();
		}

		public virtual void Resume()
		{
			if (!IsPaused)
				return;

			IsPaused = false;
			_clock.Start();
			if (_platform != null && _platform.Window != null)
				_platform.Window.Resume();
			if (Resumed != null)
				Resumed();
		}

		private void OnComponentAdded(GameComponent component)
		{
			// Before Run, initialization is left to Run; afterwards a new component is initialized
			// at once.
			if (IsInitialized)
				component.Initialize();

			IDrawable drawable = component as IDrawable;
			// A non-null RenderSupport means content loading has already happened, so a late
			// drawable loads its own content now.
			if (drawable != null && RenderSupport != null)
				drawable.LoadGfxContent();
		}

		private void OnComponentRemoved(GameComponent component, ComponentRemoveMode mode)
		{
			// Any other removal mode calls nothing on the component.
			if (mode == ComponentRemoveMode.Deinitialize)
				component.Deinitialize();
			else if (mode == ComponentRemoveMode.Dispose)
				component.Dispose();
		}

		public void Dispose()
		{
			if (IsDisposed)
				return;

			Dispose(true);
			IsDisposed = true;
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
				return;

			IWindow window = _platform == null ? null : _platform.Window;
			if (window != null)
			{
				window.UpdateFrame -= UpdateFrame;
				window.RenderFrame -= RenderFrame;
			}
			// Removes every component, last first, disposing each through OnComponentRemoved.
			_components.Clear(ComponentRemoveMode.Dispose);
		}
	}
}
