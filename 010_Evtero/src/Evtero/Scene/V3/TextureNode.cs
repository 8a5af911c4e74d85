/*
 * Node that owns a TextureRenderer and draws it on every Draw call. It uses the node's world
 * position, origin, world transform and world color, together with the render context's batch
 * state manager.
 */
using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    public class TextureNode : AbstractNode
    {
        private readonly TextureRenderer _textureRenderer = new TextureRenderer();

        public TextureNode(Game game) : base(game)
        {
        }

        public TextureRenderer TextureRenderer
        {
            get { return _textureRenderer; }
        }

        public override void Draw(Graphics.RenderContext renderContext)
        {
            var world = TransformModel.WorldTransform;
            _textureRenderer.Draw(world.Position, TransformModel.Origin, world.Transform, TransformModel.WorldColor, renderContext.BatchStateManager);
        }
    }
}
