/*
 * Hosts the game's startup, lifecycle and deeplink entry points. Initialize shows a splash, waits
 * on the frame counter, runs the bootstrapper, then builds and starts the root controller from its
 * container and sets _initialized. Until that flag is set, back presses, pause, resume, close and
 * disposal do little or nothing, and deeplinks are parked in _pendingDeeplink. Lifecycle changes
 * are broadcast through EventAggregator.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using Evtero.Ext.Debugging;
using Evtero.Scene;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Init;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Deeplinking;
using BRITEVEX.Shared.Logging;
using RemoteResources;
using XLog;

namespace BRITEVEX.Arena
{
    public partial class RenvatraGame : SlotsGame
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RenvatraGame));
        private RootController _rootController;
        private bool _initialized;
        private DeeplinkingService _deeplinkingService;
        private string _pendingDeeplink;
        /// <summary>
        /// Navigator is only assigned in Initialize, so this is null before then.
        /// </summary>
        protected override Evtero.ComponentManager RootComponentManager { get { return Navigator.ComponentManager; } }
        /// <summary>
        /// Both thread contexts are created in the constructor, handed to the bootstrapper, and
        /// disposed in Dispose.
        /// </summary>
        private readonly ThreadWithContext _remoteResourcesThreadWithContext;
        private readonly ThreadWithContext _remoteAssetsThreadWithContext;

        public BootstrapperBase Bootstrapper { get; private set; }
        public ControllerFactory ControllerContext { get; private set; }
        public RootEventAggregator EventAggregator { get; private set; }
        public Navigator Navigator { get; private set; }

        public RenvatraGame(IPlatform platform, BootstrapperBase bootstrapper) : base(platform) {
            EventAggregator = new RootEventAggregator();
            Bootstrapper = bootstrapper;
            _remoteResourcesThreadWithContext = new ThreadWithContext();
            _remoteAssetsThreadWithContext = new ThreadWithContext();
        }

        protected override async void Initialize() {
            base.Initialize();

            Navigator = new Navigator(this, root => new SpinnerSplash(new SceneFactory(ResourceManager, ScreenController), root));
            Navigator.Splash.Show();

            // Polls every 30 ms until _frameUid reaches 2 before starting the bootstrapper.
            while (_frameUid < 2) {
                await Task.Delay(30);
            }
            await InitializeBootstrapper();

            // These resolves need the bootstrapper's container, so they must follow
            // InitializeBootstrapper.
            _deeplinkingService = Bootstrapper.Container.Resolve<DeeplinkingService>();

            ControllerContext = Bootstrapper.Container.Resolve<ControllerFactory>();
            _rootController = ControllerContext
                .CreateEx<RootController>(Bootstrapper.Container)
                .WithCanvas(Navigator.Root)
                .Build();

            _rootController.Start();
            // Set only after Start, so the handlers guarded by this flag act only once the root
            // controller is running.
            _initialized = true;

            EventAggregator.Launched.OnNext(Unit.Nothing);
            // Replays a link that arrived before initialization; with none pending the call does
            // nothing.
            HandleDeeplink(_pendingDeeplink);
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless DEV_BUILD is defined; it places
        /// the debug console at the game area's X offset.
        /// </summary>
        [System.Diagnostics.Conditional("DEV_BUILD")]
        private void ShowDebugConsole() {
            DebugConsoleComponent dc = Bootstrapper.Container.Resolve<DebugConsoleComponent>();
            dc.OffsetX = ScreenController.GameCoordinateSystem.X;
            Navigator.ComponentManager.Add(dc);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private void AddCharts() {
            Series fpsSeries = new Series(100, () => Platform.GraphicsDevice.Info.DrawCallsCount - 1) {
                MinValue = 0,
                MaxValue = 60,
            };
            Series frameTimeSeries = new Series(100, () => PerformanceCollector.DrawnPixels) {
                Color = Color.Green
            };

            PointChart ch = new PointChart(new[] { fpsSeries, frameTimeSeries }, this);
            ch.Model.Size = new Size(200, 40);
            ch.Model.Position = new Vector2D(ScreenController.GameCoordinateSystem.X + 2, 130);

            Navigator.ComponentManager.Add(ch);
        }

        private Task InitializeBootstrapper() {
            return Bootstrapper.Initialize(this, _remoteResourcesThreadWithContext, _remoteAssetsThreadWithContext);
        }

        public bool HandleBackButton() {
            if (_initialized) {
                bool isHandled = NavigationStack.CancelLast();
                return isHandled;
            }
            // Before initialization the back press is reported as handled.
            return true;
        }

        protected override void Dispose(bool disposing) {
            // Teardown runs only if Initialize finished; the controller is stopped and disposed
            // before the container that resolved it.
            if (disposing && _initialized) {
                _rootController.Stop();
                _rootController.Dispose();
                Bootstrapper.Container.Dispose();

                _remoteResourcesThreadWithContext.Dispose();
                _remoteAssetsThreadWithContext.Dispose();
            }

            base.Dispose(disposing);
        }

        public override void Pause() {
            // Reading IsPaused before base.Pause lets a repeated Pause return early, so Paused is
            // published only on a real transition.
            bool wasPaused = IsPaused;
            base.Pause();

            if (wasPaused) {
                return;
            }

            if (_initialized) {
                EventAggregator.Paused.OnNext(Unit.Nothing);
            }
        }

        public override void Resume() {
            // Mirrors Pause: Resumed is published only when the game was actually paused.
            bool wasPaused = IsPaused;
            base.Resume();

            if (!wasPaused) {
                return;
            }

            if (_initialized) {
                EventAggregator.Resumed.OnNext(Unit.Nothing);
            }
        }

        public void OnBeforeClose() {
            Log.Info(LogCategory.Application | LogCategory.Dispose, "Application Closing...");
            if (_initialized) {
                EventAggregator.AppClosing.OnNext(Unit.Nothing);
            }
        }

        public void HandleDeeplink(string deeplink) {
            // Null or empty links are ignored; while not ready, only the latest link is kept,
            // overwriting any earlier pending one.
            if (!string.IsNullOrEmpty(deeplink)) {
                if (_initialized && !IsDisposed) {
                    _deeplinkingService.AppendLink(deeplink);
                    _pendingDeeplink = null;
                } else {
                    Log.Info(LogCategory.Feature, "Game is not yet initialized or already disposed, saving pending deeplink");
                    _pendingDeeplink = deeplink;
                }
            }
        }
    }
}
