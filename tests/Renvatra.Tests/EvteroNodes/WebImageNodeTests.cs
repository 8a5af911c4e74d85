/*
 * Exercises a web image node against a loader whose downloads the test completes by hand, with an
 * image provider that turns an encoded width and height into a texture. A finished download does
 * not change the node until a frame runs, so each test completes downloads, calls Frame and then
 * checks the texture, the sprite bounds and the Loaded callback. The tests cover queued and
 * unqueued loading, a late result for a URL that has since been replaced, and a failed download
 * that drops and disposes the previous texture. A scroll item test checks child lookup by id, the
 * item size taken from its root node, and disposal.
 */
using Evtero;
using Evtero.Content;
using Evtero.Media;
using Evtero.Scene.V3;
using Evtero.Components;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI.ModelView.V3;
using Xunit;

namespace Renvatra.Tests.EvteroNodes
{
    public class WebImageNodeTests
    {
        /// <summary>
        /// Registers the size-encoding image provider on the test game, so the bytes a download
        /// returns decode to a texture of the encoded size.
        /// </summary>
        private static NodeTestGame GameWithImages()
        {
            var test = new NodeTestGame();
            MediaProviders.Of(test).Register(typeof(IImageProvider), new SizeTextImageProvider());
            return test;
        }

        [Fact]
        public void Shows_the_picture_its_loader_delivers_on_the_next_frame()
        {
            var test = GameWithImages();
            var loader = new HandWebImageLoader();
            var node = new WebImageNode(test.Game, loader);
            // Stays null until Loaded fires, so the test can tell "not reported yet" apart from a
            // false result.
            bool? loaded = null;
            node.Loaded += ok => loaded = ok;

            node.Url = "http://127.0.0.1/avatar.png";
            loader.Downloads["http://127.0.0.1/avatar.png"].SetResult(SizeTextImageProvider.Encode(8, 6));
            // Completing the download alone does not raise Loaded; the result is applied on the
            // next frame.
            Assert.Null(loaded);
            test.Frame();

            Assert.True(loaded);
            // Built with the default constructor, the node sends its URL through the loader's
            // queue.
            Assert.Equal(new[] { "http://127.0.0.1/avatar.png" }, loader.Queued);
            Assert.Equal(8, node.Texture.Width);
            // The sprite bounds follow the decoded picture: Encode(8, 6) gives an 8 by 6 rectangle
            // at the origin.
            Assert.Equal(new Rectangle(0, 0, 8, 6), node.SpriteReferenceNode.BoundingRect);
        }

        [Fact]
        public void A_late_download_of_an_earlier_url_does_not_replace_the_new_picture()
        {
            var test = GameWithImages();
            var loader = new HandWebImageLoader();
            // With loadInQueue false the loader is not asked to queue, so Queued stays empty.
            var node = new WebImageNode(test.Game, loader, loadInQueue: false);
            node.Url = "http://127.0.0.1/old.png";
            node.Url = "http://127.0.0.1/new.png";

            // Both downloads are finished, the new one first, before the frame runs. The node must
            // keep the 4-wide picture of its current URL and not take the 2-wide result of the URL
            // it replaced.
            loader.Downloads["http://127.0.0.1/new.png"].SetResult(SizeTextImageProvider.Encode(4, 4));
            loader.Downloads["http://127.0.0.1/old.png"].SetResult(SizeTextImageProvider.Encode(2, 2));
            test.Frame();

            Assert.Empty(loader.Queued);
            Assert.Equal(4, node.Texture.Width);
        }

        [Fact]
        public void A_failed_download_reports_not_loaded_and_dispose_releases_the_texture()
        {
            var test = GameWithImages();
            var loader = new HandWebImageLoader();
            var node = new WebImageNode(test.Game, loader);
            bool? loaded = null;
            node.Loaded += ok => loaded = ok;

            node.Url = "http://127.0.0.1/a.png";
            loader.Downloads["http://127.0.0.1/a.png"].SetResult(SizeTextImageProvider.Encode(2, 2));
            test.Frame();
            // Keeps the first texture so the test can check that it is disposed when the failed
            // load clears the node.
            var texture = node.Texture;
            node.Url = "http://127.0.0.1/missing.png";
            // A null result is a failed download: Loaded reports false, the node's texture becomes
            // null and the earlier texture is disposed.
            loader.Downloads["http://127.0.0.1/missing.png"].SetResult(null);
            test.Frame();

            Assert.False(loaded);
            Assert.Null(node.Texture);
            Assert.True(texture.IsDisposed);
        }
    }

    public class ScrollItemNodeTests
    {
        /// <summary>
        /// Looks up the child with id "Title" in its component hook and then runs the base setup.
        /// The test finds _title set right after construction, so the hook runs during the base
        /// constructor.
        /// </summary>
        private sealed class NameItem : ScrollItemNode
        {
            public ContainerNode _title;

            public NameItem(AbstractNode node) : base(node, null) { }

            protected override void InitializeComponents()
            {
                _title = _sceneObject.FindById<ContainerNode>("Title");
                base.InitializeComponents();
            }
        }

        [Fact]
        public void An_item_finds_its_nodes_shows_its_node_and_disposes_it()
        {
            var game = new NodeTestGame().Game;
            var root = new ContainerNode(game) { BoundingRect = new Rectangle(0, 0, 300, 80) };
            var title = new ContainerNode(game) { Id = "Title" };
            root.AddChild(title);

            var item = new NameItem(root);

            Assert.Same(title, item._title);
            // ItemSize is taken from the root's 300 by 80 bounding rect, and Views holds only that
            // root node.
            Assert.Equal(new Size(300, 80), item.ItemSize);
            Assert.Equal(new GameComponent[] { root }, item.Views);
            // Disposing the item disposes its root node and, with it, the child added to the root.
            item.Dispose();
            Assert.True(root.IsDisposed);
            Assert.True(title.IsDisposed);
        }
    }
}
