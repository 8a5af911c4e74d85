/*
 * Drives whole frames of NodeTestGame and checks which nodes get drawn and in what order, and how
 * many triangles a sprite adds. Draw order sets the order, a container's order places its whole
 * subtree, and hidden nodes are skipped. The sprite test compares two frames, so draws made
 * outside the sprite cancel out.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;
using Evtero.Scene.V3;
using Evtero.Sprite;
using OpenTK.Graphics.ES20;
using Xunit;

namespace Renvatra.Tests.EvteroNodes
{
    public class DrawPassTests
    {
        /// <summary>
        /// Fails the test if drawn without a batch state manager, and records its id otherwise.
        /// </summary>
        private sealed class LeafNode : AbstractNode
        {
            private readonly List<string> _drawn;

            public LeafNode(Game game, string id, List<string> drawn) : base(game)
            {
                Id = id;
                _drawn = drawn;
            }

            public override void Draw(RenderContext renderContext)
            {
                Assert.NotNull(renderContext.BatchStateManager);
                _drawn.Add(Id.ToString());
            }
        }

        [Fact]
        public void GameDrawsARootNodesVisibleChildrenInDrawOrder()
        {
            var host = new NodeTestGame();
            var drawn = new List<string>();
            var root = new ContainerNode(host.Game);
            // Order 5 places the container and its child top after every child with a lower order.
            var inner = new ContainerNode(host.Game) { DrawOrder = 5 };
            root.AddChild(inner);
            inner.AddChild(new LeafNode(host.Game, "top", drawn));
            // Order -1 puts back before the default-order and order-5 children.
            root.AddChild(new LeafNode(host.Game, "back", drawn) { DrawOrder = -1 });
            // Hidden, so it is never recorded.
            root.AddChild(new LeafNode(host.Game, "hidden", drawn) { Hidden = true });
            host.Game.AddComponent(root);

            host.Frame();

            Assert.Equal(new[] { "back", "top" }, drawn);
        }

        [Fact]
        public void A_sprite_node_draws_its_frame_as_one_quad_of_two_triangles()
        {
            var host = new NodeTestGame();
            var device = host.Game.GraphicsDevice;
            var texture = device.CreateTexture<Texture2D>(SurfaceFormat.Rgba8888, 4, 4, true);
            // Starts hidden, so the first frame counts every triangle drawn without the sprite.
            var sprite = new SpriteNode(host.Game) { Hidden = true };
            sprite.SpriteFrameSheetReference = new SpriteFrameSheet(texture, new[] { SpriteFrame.Create(texture) });
            var root = new ContainerNode(host.Game);
            root.AddChild(sprite);
            host.Game.AddComponent(root);

            var before = GL.TrianglesDrawn;
            host.Frame();
            var withoutTheSprite = GL.TrianglesDrawn - before;
            sprite.Hidden = false;
            before = GL.TrianglesDrawn;
            host.Frame();

            // Showing the sprite adds exactly 2 triangles, one quad for its single frame.
            Assert.Equal(withoutTheSprite + 2, GL.TrianglesDrawn - before);
        }
    }
}
