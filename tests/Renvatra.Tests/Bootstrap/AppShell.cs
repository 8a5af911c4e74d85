using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Autofac;
using Autofac.Core;
using BRITEVEX.Arena;
using BRITEVEX.Arena.Init;
using BRITEVEX.Arena.Load;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Settings;
using RemoteResources;
using Evtero.Src.Utils;
using Renvatra.Start;
using Xunit;

namespace Renvatra.Tests.Bootstrap
{
    // The app shell on the stand-in device, started as `dotnet run --project start` starts it: GoogleMainApplication,
    // GoogleMainActivity (whose RenvatraGame holds the GoogleBootstrapper) and stubs/Server. The start stops at the splash
    // (the package holds no art: SpinnerOverlay finds no sprite in the blank scenePreloader), after the game has made its
    // resources and Navigator; the tests run the bootstrapper as RenvatraGame.Initialize runs it next.
    public abstract class AppShell : IDisposable
    {
        protected readonly AppHost _host;
        private readonly ThreadWithContext _remoteResources = new ThreadWithContext();
        private readonly ThreadWithContext _remoteAssets = new ThreadWithContext();
        protected readonly RenvatraGame _game;
        protected RootController _root;
        private readonly string _deviceRoot = Application.DeviceRoot;
        private readonly string _installedApk = Application.DeviceApplicationInfo.SourceDir;
        private readonly string _xdgConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        private readonly bool _deviceKept;
        private readonly System.Collections.Generic.Queue<Exception> _raised = new System.Collections.Generic.Queue<Exception>();

        protected AppShell()
            : this(null)
        {
        }

        // A start on a device the test keeps (a later start finds what this one left: settings, downloads), and on a
        // server the test keeps, if given.
        protected AppShell(string deviceRoot, Renvatra.Stubs.Server.GameServer server = null)
        {
            _host = new AppHost(deviceRoot, server);
            _deviceKept = deviceRoot != null;
            global::Evtero.ContextMarshaller.Disabled = false;
            ForgetTheThreads();
            global::Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += Raised;
            try
            {
                _host.Start();
                ThrowRaised();
            }
            catch (NullReferenceException e) when (IsTheSplashWithoutArt(e))
            {
            }
            _game = (RenvatraGame)_host.Game;
        }

        public virtual void Dispose()
        {
            global::Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser -= Raised;
            _root?.Dispose();
            _game.Bootstrapper.Container?.Dispose();
            _host.Dispose();
            _remoteResources.Dispose();
            _remoteAssets.Dispose();
            // the device as the other tests of the collection had it
            Application.DeviceRoot = _deviceRoot;
            Application.DeviceApplicationInfo.SourceDir = _installedApk;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _xdgConfig);
            // the test's thread as the test had it (the start made it the main looper's)
            SynchronizationContext.SetSynchronizationContext(_context);
            if (!_deviceKept)
                Directory.Delete(_host.DeviceRoot, true);
            ForgetTheThreads();
        }

        // Evtero's Guard keeps the first UI thread it is told of (the process's one game); each test's app is a first one,
        // and the other tests run with no thread known.
        private static void ForgetTheThreads()
        {
            Guard.Initialize(-1);
            typeof(Guard).GetField("_uiThreadId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
        }

        // The splash (Navigator.Splash, shown at the start and again while the lobby loads) has no art here.
        protected static bool IsTheSplashWithoutArt(Exception e) => e.TargetSite?.DeclaringType == typeof(SpinnerOverlay);

        // An exception of the app's main thread reaches the app's handler (the crash handler marks it handled, and the app
        // goes on); the tests see it where they run the main thread.
        private void Raised(object sender, global::Android.Runtime.RaiseThrowableEventArgs e) => _raised.Enqueue(e.Exception);

        private void ThrowRaised()
        {
            if (_raised.Count > 0)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(_raised.Dequeue()).Throw();
        }

        // Runs the app's main thread once (unless an exception it raised is still to be seen); an exception its work raised is thrown here.
        protected void Pump()
        {
            if (_raised.Count == 0)
                _host.Pump();
            ThrowRaised();
        }

        // Runs the app's main thread until the condition holds (the splash without art ends only the step that shows it).
        protected bool RunUntil(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(60);
            while (!condition() && DateTime.UtcNow < until)
            {
                try
                {
                    Pump();
                }
                catch (NullReferenceException e) when (IsTheSplashWithoutArt(e))
                {
                }
                Thread.Sleep(1);
            }
            return condition();
        }

        protected IContainer BuildContainer()
        {
            var task = _game.Bootstrapper.Initialize(_game, _remoteResources, _remoteAssets);
            Assert.True(RunUntil(() => task.IsCompleted), "the container was not built in time");
            task.GetAwaiter().GetResult();
            return _game.Bootstrapper.Container;
        }

        // A player who last played as a guest (and answered the notifications question): RenvatraGame.Initialize's steps after
        // the bootstrapper make the root and start it.
        protected void StartTheRoot(IContainer container)
        {
            var settings = container.Resolve<AppSettings>();
            settings.LastLoginType.Value = LoginMode.Standalone;
            settings.NotificationsEnabled.Value = false;
            _root = container.Resolve<ControllerFactory>().CreateEx<RootController>(container).WithCanvas(_game.Navigator.Root).Build();
            _root.Start();
        }

        // The root started for that player, run until it makes the lobby's load controller; gives the lifetime scope it was made in.
        protected ILifetimeScope RunUntilTheLobbyLoads(IContainer container, out LoadController load)
        {
            LoadController made = null;
            ILifetimeScope scope = null;
            container.ComponentRegistry.RegistrationsFor(new TypedService(typeof(LoadController))).Single().Activated += (s, e) =>
            {
                made = (LoadController)e.Instance;
                scope = e.Context.Resolve<ILifetimeScope>();
            };

            StartTheRoot(container);
            Assert.True(RunUntil(() => made != null), "the root did not move on from the login");
            load = made;
            return scope;
        }
    }
}
