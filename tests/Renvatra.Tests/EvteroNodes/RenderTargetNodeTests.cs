/*
 * Draws views into textures through render targets. A snapshot renders once and again only after a
 * refresh, and a dynamic target renders on every update. TextureReady counts the passes, and
 * disposing the node releases its texture.
 */
using Evtero;
using Evtero.Renderers;
using Evtero.Scene.V3;
using SYDENOR.Common.View.Snapshot;
using Xunit;

namespace Renvatra.Tests.EvteroNodes
{
    public class RenderTargetNodeTests
    {
        [Fact]
        public void A_snapshot_draws_its_view_into_a_texture_of_the_view_size_again_only_when_refreshed()
        {
            var game = new NodeTestGame().Game;
            var view = new ContainerNode(game) { BoundingRect = new Rectangle(0, 0, 100, 50) };
            var snapshot = new SnapshotItem(view, game);
            // The snapshot view holds a render target that draws the view and a texture node that
            // shows the result.
            var target = snapshot.GetSnapshotView.FindByType<RenderTargetNode>()[0];
            var shown = snapshot.GetSnapshotView.FindByType<TextureNode>()[0];
            int passes = 0;
            target.Renderer.TextureReady += t => passes++;

            snapshot.GetSnapshotView.Update(GameTime.Zero);
            // Two updates give one pass, because the snapshot draws again only after a refresh.
            snapshot.GetSnapshotView.Update(GameTime.Zero);
            Assert.Equal(1, passes);
            // The texture matches the view's 100 by 50 bounds.
            Assert.Equal(100, shown.TextureRenderer.Texture.Width);
            Assert.Equal(50, shown.TextureRenderer.Texture.Height);

            snapshot.RefreshSnapshot();
            snapshot.GetSnapshotView.Update(GameTime.Zero);
            Assert.Equal(2, passes);
            // The texture node shows the target's texture itself.
            Assert.Same(target.Renderer.TargetTexture, shown.TextureRenderer.Texture);
        }

        [Fact]
        public void A_dynamic_target_draws_every_update_and_dispose_releases_its_texture()
        {
            var game = new NodeTestGame().Game;
            var node = new RenderTargetNode(game) { BoundingRect = new Rectangle(0, 0, 8, 8) };
            // Dynamic mode draws on every update, so two updates give two passes.
            node.Renderer.Mode = RenderTargetRendererMode.Dynamic;
            int passes = 0;
            node.Renderer.TextureReady += t => passes++;

            node.Update(GameTime.Zero);
            node.Update(GameTime.Zero);
            var texture = node.Renderer.TargetTexture;
            // Disposing the node disposes the texture taken from it.
            node.Dispose();

            Assert.Equal(2, passes);
            Assert.True(texture.IsDisposed);
        }
    }
}
