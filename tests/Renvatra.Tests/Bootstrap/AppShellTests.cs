using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Autofac;
using Autofac.Core;
using BRITEVEX.Arena;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Init;
using BRITEVEX.Arena.Load;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Deeplinking;
using BRITEVEX.Shared.Settings;
using RemoteResources;
using SYDENOR.Common.Network;
using Evtero.Src.Utils;
using Renvatra.Start;
using Xunit;

namespace Renvatra.Tests.Bootstrap
{
    // The app shell (issue 8) on the stand-in device, started as `dotnet run --project start` starts it: GoogleMainApplication,
    // GoogleMainActivity (whose RenvatraGame holds the GoogleBootstrapper) and stubs/Server. The start stops at the splash
    // (the package holds no art: SpinnerOverlay finds no sprite in the blank scenePreloader), after the game has made its
    // resources and Navigator; the tests run the bootstrapper as RenvatraGame.Initialize runs it next.
    [Collection("Android device")]
    public class AppShellTests : IDisposable
    {
        private readonly AppHost _host = new AppHost();
        private readonly ThreadWithContext _remoteResources = new ThreadWithContext();
        private readonly ThreadWithContext _remoteAssets = new ThreadWithContext();
        private readonly RenvatraGame _game;
        private RootController _root;
        private readonly string _deviceRoot = Application.DeviceRoot;
        private readonly string _installedApk = Application.DeviceApplicationInfo.SourceDir;
        private readonly string _xdgConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public AppShellTests()
        {
            global::Evtero.ContextMarshaller.Disabled = false;
            ForgetTheThreads();
            try
            {
                _host.Start();
            }
            catch (NullReferenceException e) when (IsTheSplashWithoutArt(e))
            {
            }
            _game = (RenvatraGame)_host.Game;
        }

        public void Dispose()
        {
            _root?.Dispose();
            _game.Bootstrapper.Container?.Dispose();
            _host.Dispose();
            _remoteResources.Dispose();
            _remoteAssets.Dispose();
            // the device as the other tests of the collection had it
            Application.DeviceRoot = _deviceRoot;
            Application.DeviceApplicationInfo.SourceDir = _installedApk;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _xdgConfig);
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
        private static bool IsTheSplashWithoutArt(Exception e) => e.TargetSite?.DeclaringType == typeof(SpinnerOverlay);

        // Runs the app's main thread until the condition holds (the splash without art ends only the step that shows it).
        private bool RunUntil(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(60);
            while (!condition() && DateTime.UtcNow < until)
            {
                try
                {
                    _host.Pump();
                }
                catch (NullReferenceException e) when (IsTheSplashWithoutArt(e))
                {
                }
                Thread.Sleep(1);
            }
            return condition();
        }

        private IContainer BuildContainer()
        {
            var task = _game.Bootstrapper.Initialize(_game, _remoteResources, _remoteAssets);
            Assert.True(RunUntil(() => task.IsCompleted), "the container was not built in time");
            task.GetAwaiter().GetResult();
            return _game.Bootstrapper.Container;
        }

        // A player who last played as a guest (and answered the notifications question): RenvatraGame.Initialize's steps after
        // the bootstrapper make the root and start it; runs the app until the root makes the lobby's load controller, and
        // gives the lifetime scope it was made in.
        private ILifetimeScope RunUntilTheLobbyLoads(IContainer container, out LoadController load)
        {
            var settings = container.Resolve<AppSettings>();
            settings.LastLoginType.Value = LoginMode.Standalone;
            settings.NotificationsEnabled.Value = false;
            LoadController made = null;
            ILifetimeScope scope = null;
            container.ComponentRegistry.RegistrationsFor(new TypedService(typeof(LoadController))).Single().Activated += (s, e) =>
            {
                made = (LoadController)e.Instance;
                scope = e.Context.Resolve<ILifetimeScope>();
            };

            _root = container.Resolve<ControllerFactory>().CreateEx<RootController>(container).WithCanvas(_game.Navigator.Root).Build();
            _root.Start();
            Assert.True(RunUntil(() => made != null), "the root did not move on from the login");
            load = made;
            return scope;
        }

        [Fact]
        public void The_bootstrappers_container_makes_the_root_and_after_the_login_the_lobbys_controllers()
        {
            var authenticated = RunUntilTheLobbyLoads(BuildContainer(), out _);

            Assert.NotNull(authenticated.Resolve<TopPanelController>());
            Assert.NotNull(authenticated.Resolve<BottomPanelController>());
            // the load (stopped here by its splash) gives the session the lobby's features before the root makes the lobby
            authenticated.Resolve<GameSession>().SetGameFeatures(new GameFeatures(new BRITEVEX.Shared.API.Model.FeatureDto[0]));
            Assert.NotNull(authenticated.Resolve<ArenaController>());
        }

        [Fact]
        public void A_player_who_last_played_as_guest_is_logged_in_and_taken_to_the_authenticated_lobby_load()
        {
            var authenticated = RunUntilTheLobbyLoads(BuildContainer(), out var load);

            var session = authenticated.Resolve<GameSession>();
            Assert.IsType<ArenaLoadJob>(load.Job);
            Assert.Equal(LoginMode.Standalone, session.LoginMode);
            Assert.False(string.IsNullOrEmpty(session.Session.SessionId));
        }

        [Fact]
        public void The_bootstrappers_image_cache_keeps_files_in_the_devices_image_cache_directory()
        {
            var container = BuildContainer();
            var cache = container.Resolve<Core.Cache.CacheManager>();
            var hash = cache.CreateHash("http://127.0.0.1/icons/game_7.png");

            cache.Save(hash, new byte[] { 1, 2, 3 });

            var directory = container.ResolveNamed<SyncPclStorage.IDirectory>("ImageCacheDirectory").Path;
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(directory, hash)));
            Assert.True(cache.IsValidFileExists(hash));
        }

        [Fact]
        public void The_lobbys_image_loader_hands_an_image_taller_than_the_resources_back_whole_from_its_start_after_its_size_check()
        {
            var loader = RunUntilTheLobbyLoads(BuildContainer(), out _).Resolve<WebImageLoader>();
            var url = "http://127.0.0.1/icons/game_7.png";
            var height = _game.ResourceManager.CoordinateSystemHeight + 1;
            // a PNG's signature and IHDR header: 64 wide, one pixel taller than the resources (as a downloaded copy in the cache)
            var png = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 };
            loader.Cache.Save(loader.Cache.CreateHash(url), png);

            var load = loader.Load(url);
            Assert.True(RunUntil(() => load.IsCompleted), "the image was not loaded in time");

            var stream = load.Result;
            Assert.Equal(0, stream.Position);
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            Assert.Equal(png, bytes.ToArray());
        }

        [Fact]
        public void A_link_that_comes_before_the_game_is_initialized_is_held_from_the_deeplinking_service()
        {
            var container = BuildContainer();
            var link = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("renvatra://open?coupon_token=abc")).AddCategory(Intent.CategoryBrowsable);

            new Instrumentation().CallActivityOnNewIntent(_host.Activity, link);
            _host.Pump();

            Assert.False(container.Resolve<DeeplinkingService>().DidLaunchDeeplink);
        }
    }
}
