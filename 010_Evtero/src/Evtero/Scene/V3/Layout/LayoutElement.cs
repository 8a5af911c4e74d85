using Evtero.Models;

namespace Evtero.Scene.V3.Layout
{
    /// <summary>How a node takes part in its parent's layout: its size (its bounds), its transform, and whether it is left out.</summary>
    public class LayoutElement
    {
        private readonly AbstractNode _node;

        public LayoutElement(AbstractNode node)
        {
            _node = node;
        }

        /// <summary>A node marked Ignore keeps its place and takes no room in the layout.</summary>
        public bool Ignore { get; set; }

        public Size Size
        {
            get { return new Size(_node.BoundingRect.Width, _node.BoundingRect.Height); }
        }

        public TransformModel TransformModel
        {
            get { return _node.TransformModel; }
        }
    }
}
