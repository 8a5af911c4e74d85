/*
 * A real file-backed settings store and cache are built in a temporary folder. The test records a
 * splash URL as the last session's and saves an encoded image under that URL's hash.
 * DynamicSplashSceneProvider then has to turn that image into the background sprite. After the
 * cached bytes are overwritten with bytes that do not decode, the provider returns no background.
 * It also clears the stored URL and removes the cache entry.
 */
using System;
using System.IO;
using BRITEVEX.CommonViews.Splash;
using Core.Cache;
using Core.Settings;
using Core.Storage;
using Evtero.Content;
using Evtero.Media;
using Evtero.Scene.V3;
using Renvatra.Tests.EvteroNodes;
using SYDENOR.Common.Settings;
using Xunit;

namespace Renvatra.Tests.Load
{
    public class DynamicSplashSceneProviderTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance; Dispose deletes it with everything in it.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "renvatra-splash-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        [Fact]
        public void The_last_sessions_stored_splash_image_becomes_the_background_and_a_broken_one_is_dropped()
        {
            const string url = "http://127.0.0.1/splash/background.png";
            var test = new NodeTestGame();
            // This image provider decodes the cached bytes; Encode(8, 6) makes an image that
            // reports an 8 by 6 size.
            MediaProviders.Of(test).Register(typeof(IImageProvider), new SizeTextImageProvider());
            var settings = new ApplicationSettingsProvider(new FilePerKeyValueStorage(new FileSystemDirectory(Path.Combine(_root, "Settings")), new SYDENOR.Common.Env.JsonObjectSerializer()));
            var splash = new DynamicSplashLocalSettings(settings);
            splash.IsDynamicSplashOnInLastSession.Value = true;
            splash.BackgroundAssetsUrlInLastSession.Value = url;
            var cache = new CacheManager(new FileSystemDirectory(Path.Combine(_root, "Cache")));
            // The provider finds the cached file through the hash of the URL stored in settings,
            // so both must use the same URL.
            var hash = cache.CreateHash(url);
            cache.Save(hash, ((MemoryStream)SizeTextImageProvider.Encode(8, 6)).ToArray());

            using (var provider = new DynamicSplashSceneProvider(test.Game, cache, settings))
            {
                var background = Assert.IsType<SpriteReferenceNode>(provider.GetBackground());
                // A draw order of -1 and the 8 by 6 bounds show that the sprite came from the
                // cached image.
                Assert.Equal(-1, background.DrawOrder);
                Assert.Equal((8, 6), (background.BoundingRect.Width, background.BoundingRect.Height));
            }

            // Three bytes that the image provider cannot decode.
            cache.Save(hash, new byte[] { 1, 2, 3 });
            using (var provider = new DynamicSplashSceneProvider(test.Game, cache, settings))
                Assert.Null(provider.GetBackground());
            // The failed decode resets the stored URL to empty and leaves no valid cache file
            // under the hash.
            Assert.Equal(string.Empty, splash.BackgroundAssetsUrlInLastSession.Value);
            Assert.False(cache.IsValidFileExists(hash));
        }
    }
}
