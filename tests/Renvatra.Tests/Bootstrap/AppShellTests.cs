using System.IO;
using System.Reflection;
using Android.App;
using Android.Content;
using Autofac;
using BRITEVEX.Arena;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Load;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Deeplinking;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Bootstrap
{
    // The bootstrapper's container, the login and the lobby's load, on the app shell the start runs.
    [Collection("Android device")]
    public class AppShellTests : AppShell
    {
        [Fact]
        public void A_player_who_last_played_as_guest_is_logged_in_and_taken_to_the_authenticated_lobby_load_and_its_controllers()
        {
            var authenticated = RunUntilTheLobbyLoads(BuildContainer(), out var load);

            var session = authenticated.Resolve<GameSession>();
            Assert.IsType<ArenaLoadJob>(load.Job);
            Assert.Equal(LoginMode.Standalone, session.LoginMode);
            Assert.False(string.IsNullOrEmpty(session.Session.SessionId));
            authenticated.Resolve<TopPanelController>();
            authenticated.Resolve<BottomPanelController>();
            // the load (stopped here by its splash) gives the session the lobby's features before the root makes the lobby
            session.SetGameFeatures(new GameFeatures(new BRITEVEX.Shared.API.Model.FeatureDto[0]));
            // the lobby runs its commands in the scope of the logged-in player
            Assert.Same(authenticated.Resolve<BRITEVEX.AutofacExtensions.Factories.CommandFactory>(), authenticated.Resolve<ArenaController>().CommandFactory);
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
        public void A_link_that_comes_before_the_game_is_initialized_is_kept_by_the_game_and_held_from_the_deeplinking_service()
        {
            var container = BuildContainer();
            var link = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("renvatra://open?coupon_token=abc")).AddCategory(Intent.CategoryBrowsable);

            new Instrumentation().CallActivityOnNewIntent(_host.Activity, link);
            _host.Pump();

            Assert.False(container.Resolve<DeeplinkingService>().DidLaunchDeeplink);
            // kept for the end of RenvatraGame.Initialize, which hands it to the service
            Assert.Equal("renvatra://open?coupon_token=abc", typeof(RenvatraGame).GetField("_pendingDeeplink", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_game));
        }
    }
}
