/*
 * Loads pictures through content managers over two temporary folders. Each picture file holds its
 * size as text, which the registered SizeTextImageProvider decodes. The checks cover caching by
 * name, null for a missing file, release on unload, and a screen manager that takes assets from a
 * shared parent.
 */
using System;
using System.IO;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Media;
using Evtero.Sprite;
using Evtero.Storage;
using SYDENOR.Common.UI;
using Xunit;

namespace Renvatra.Tests.EvteroNodes
{
    public class ContentManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets fresh folders, and Dispose
        /// deletes them.
        /// </summary>
        private readonly string _shared = Directory.CreateTempSubdirectory("shared").FullName;
        private readonly string _screen = Directory.CreateTempSubdirectory("screen").FullName;
        private readonly NodeTestGame _test = new NodeTestGame();

        public ContentManagerTests()
        {
            // Files must be registered with this decoder before loading, or their text could not
            // be read as pictures.
            MediaProviders.Of(_test).Register(typeof(IImageProvider), new SizeTextImageProvider());
            // The text 16 16 decodes to a 16 by 16 picture.
            File.WriteAllText(Path.Combine(_shared, "button.png"), "16 16");
            File.WriteAllText(Path.Combine(_screen, "back.png"), "64 32");
        }

        public void Dispose()
        {
            Directory.Delete(_shared, true);
            Directory.Delete(_screen, true);
        }

        [Fact]
        public void Loads_an_asset_once_by_name_and_unload_releases_it()
        {
            var content = new ContentManager(_test.Game, new FileStorage(_screen));

            var texture = content.Load<Texture2D>("back.png");
            // A second load by the same name gives the cached instance.
            Assert.Same(texture, content.Load<Texture2D>("back.png"));
            Assert.Equal(64, texture.Width);
            Assert.Null(content.Load<Texture2D>("missing.png"));

            content.UnLoad();
            Assert.True(texture.IsDisposed);
            // After unloading, the name loads again as a new texture.
            Assert.NotSame(texture, content.Load<Texture2D>("back.png"));
        }

        [Fact]
        public void A_screen_content_takes_what_it_lacks_from_its_parent_and_unload_hierarchy_reaches_it()
        {
            var shared = new HierarchicContentManager(null, new ContentManager(_test.Game, new FileStorage(_shared)));
            var screen = new HierarchicContentManager(shared, new ContentManager(_test.Game, new FileStorage(_screen)));

            // button.png is only in the shared folder, so the screen manager gets it from its
            // parent.
            var button = screen.Load<SpriteFrameSheet>("button.png");
            var back = screen.Load<SpriteFrameSheet>("back.png");
            Assert.Same(button, shared.Load<SpriteFrameSheet>("button.png"));
            // The parent does not see an asset that only its child holds.
            Assert.Null(shared.Load<SpriteFrameSheet>("back.png"));
            Assert.Contains(screen, shared.Children);

            // Unloading from the top reaches the child manager, its sheet and that sheet's
            // texture.
            shared.UnloadHierarchy();
            Assert.True(button.IsDisposed);
            Assert.True(back.IsDisposed);
            Assert.True(back.Texture.IsDisposed);
        }
    }
}
