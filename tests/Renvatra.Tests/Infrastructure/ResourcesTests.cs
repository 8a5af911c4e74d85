/*
 * Covers UriUtil.ParseQueryString and a ResourceManager built on a Game whose platform reads
 * assets from a temp folder holding package.zip. AssetsPlatform provides only the file system and
 * returns null for the window, graphics, threads and input, and the manager test runs with those
 * left null. The zip carries a resolution entry, a root file and one file under a Lobby folder, so
 * a folder content manager can be checked against both its own folder and the root.
 */
using System;
using System.IO;
using System.IO.Compression;
using Core.Http;
using Evtero;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Storage;
using Evtero.Threading;
using SYDENOR.Common.Resources;
using Xunit;

namespace Renvatra.Tests.Infrastructure
{
    public class ResourcesTests
    {
        private sealed class AssetsFileSystem : IFileSystem
        {
            public AssetsFileSystem(string root) { AssetStorage = new FileStorage(root); }
            public IFileStorage AssetStorage { get; }
            public IFileStorage CreateAssetStorage(string path) => new FileStorage(path);
            /// <summary>
            /// Every special folder maps to an empty path.
            /// </summary>
            public string GetFolderPath(SpecialFolder folder) => "";
            public void Dispose() { }
        }

        internal sealed class AssetsPlatform : IPlatform
        {
            public AssetsPlatform(string root) { FileSystem = new AssetsFileSystem(root); }
            public IFileSystem FileSystem { get; }
            public IWindow Window => null;
            public IGraphicsDevice GraphicsDevice => null;
            public IGraphicsAdapter DefaultGraphicsAdapter => null;
            public IThreadEnvironment GameThreadEnvironment => null;
            public IThreadEnvironment LoadingThreadEnvironment => null;
            public TouchPanel TouchPanel => null;
            public IInputManager InputManager => null;
            public bool IsDisposed => false;
            public void Dispose() { }
        }

        /// <summary>
        /// Writes one text entry; disposing the writer closes the entry stream, and a ZipArchive in
        /// Create mode needs that before it can open the next entry.
        /// </summary>
        internal static void Add(ZipArchive zip, string name, string text)
        {
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                writer.Write(text);
        }

        [Fact]
        public void Query_of_a_link_is_parsed_and_decoded_only_when_asked()
        {
            const string link = "market://details?id=com.renvatra&referrer=utm_source%3Dgoogle%26gclid%3DAB12#top";

            // By default, values are percent-decoded; passing false keeps the escapes. The "#top"
            // fragment does not end up in the referrer value.
            var decoded = UriUtil.ParseQueryString(link);
            var raw = UriUtil.ParseQueryString(link, false);

            Assert.Equal("utm_source=google&gclid=AB12", decoded["referrer"]);
            Assert.Equal("com.renvatra", decoded["id"]);
            Assert.Equal("utm_source%3Dgoogle%26gclid%3DAB12", raw["referrer"]);
            // The decoded referrer is itself a query string and can be parsed again, while a null
            // link or a link without a query gives an empty result.
            Assert.Equal("AB12", UriUtil.ParseQueryString(decoded["referrer"])["gclid"]);
            Assert.Empty(UriUtil.ParseQueryString(null));
            Assert.Empty(UriUtil.ParseQueryString("https://host/path"));
        }

        [Fact]
        public void Resource_manager_hands_out_a_folder_content_manager_that_falls_back_to_the_root()
        {
            string root = Path.Combine(Path.GetTempPath(), "renvatra-res-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            using (var zip = System.IO.Compression.ZipFile.Open(Path.Combine(root, "package.zip"), ZipArchiveMode.Create))
            {
                // The resolution entry holds the height that the manager reports as
                // CoordinateSystemHeight, 1536.
                Add(zip, "scene.resolution", "1536\n");
                Add(zip, "common.txt", "shared");
                Add(zip, "Lobby/title.txt", "Lobby title");
            }

            var manager = new ResourceManager(new Game(new AssetsPlatform(root)));

            Assert.Equal(1536, manager.CoordinateSystemHeight);
            Assert.False(manager.DownloadFromServer);
            // title.txt is found under Lobby/, and common.txt, which exists only at the zip's
            // root, is still served by the Lobby manager.
            using (var owned = manager.GetOwnedContentManager("Lobby"))
            {
                Assert.Equal("Lobby title", owned.Resource.Load<string>("title.txt"));
                Assert.Equal("shared", owned.Resource.Load<string>("common.txt"));
            }
            // There is no Machines folder in the package, so asking for it throws
            // ResourceException.
            Assert.Throws<ResourceException>(() => manager.GetOwnedContentManager("Machines"));
            manager.Dispose();
            Directory.Delete(root, true);
        }
    }
}
