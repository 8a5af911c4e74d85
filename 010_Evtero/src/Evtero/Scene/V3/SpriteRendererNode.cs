/*
 * Node that draws the SpriteRenderer passed to its constructor. On each Draw it supplies the
 * node's world position, origin, world transform, world color and the render context's batch state
 * manager.
 */
using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    public class SpriteRendererNode : AbstractNode
    {
        public SpriteRendererNode(Game game, SpriteRenderer spriteRenderer) : base(game)
        {
            SpriteRenderer = spriteRenderer;
        }

        public SpriteRenderer SpriteRenderer { get; private set; }

        public override void Draw(Graphics.RenderContext renderContext)
        {
            var world = TransformModel.WorldTransform;
            SpriteRenderer.Draw(world.Position, TransformModel.Origin, world.Transform, TransformModel.WorldColor, renderContext.BatchStateManager);
        }
    }
}
