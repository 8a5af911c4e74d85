/*
 * Base for nodes that draw text through a TextRenderer supplied by a subclass. Text forwards to
 * the renderer, Draw passes the world position, transform, origin and color, and setting
 * BoundingRect also resizes the renderer.
 */
using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    public abstract class AbstractTextRendererNode : AbstractNode
    {
        protected AbstractTextRendererNode(Game game) : base(game)
        {
        }

        public abstract TextRenderer TextRenderer { get; }

        public string Text
        {
            get { return TextRenderer.Text; }
            set { TextRenderer.Text = value; }
        }

        public override void Draw(Graphics.RenderContext renderContext)
        {
            var world = TransformModel.WorldTransform;
            TextRenderer.Draw(world.Position, TransformModel.Origin, world.Transform, TransformModel.WorldColor, renderContext.QuadBatch);
        }

        public override Rectangle BoundingRect
        {
            get { return base.BoundingRect; }
            set
            {
                base.BoundingRect = value;
                // Keeps the renderer's size equal to the node's rectangle size.
                TextRenderer.Size = value.Size;
            }
        }
    }
}
