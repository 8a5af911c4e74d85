using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    /// <summary>Base of the text nodes: a node showing its TextRenderer, whose Size follows the node's BoundingRect.</summary>
    public abstract class AbstractTextRendererNode : AbstractNode
    {
        protected AbstractTextRendererNode(Game game) : base(game)
        {
        }

        public abstract TextRenderer TextRenderer { get; }

        /// <summary>The text shown (its renderer's).</summary>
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
                TextRenderer.Size = value.Size;
            }
        }
    }
}
