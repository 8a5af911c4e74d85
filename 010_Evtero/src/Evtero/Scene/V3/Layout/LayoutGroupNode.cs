/*
 * Stacks registered layout elements in a row or column, separated by Spacing. It then sizes itself
 * to the result. Elements are placed through their ILayoutElement, so each element converts the
 * assigned rect into its own transform. Arrange runs on every add and every Update.
 */
using System.Collections.Generic;
using Evtero.Layouts;

namespace Evtero.Scene.V3.Layout
{
    public class LayoutGroupNode : ContainerNode
    {
        /// <summary>
        /// Keeps the node and its layout holder as one pair. The node gives parent and visibility
        /// checks, and the holder gives the layout element.
        /// </summary>
        private readonly List<KeyValuePair<AbstractNode, ILayoutElementHolder>> _elements =
            new List<KeyValuePair<AbstractNode, ILayoutElementHolder>>();

        public LayoutGroupNode(Game game) : base(game)
        {
        }

        public bool Vertical { get; set; }

        public float Spacing { get; set; }

        /// <summary>
        /// The constraint makes the same object both a child node and a layout holder. It is added
        /// as a child before it is registered, so the prune in Arrange keeps it.
        /// </summary>
        public void AddLayoutElementAsChild<T>(T element) where T : AbstractNode, ILayoutElementHolder
        {
            AddChild(element);
            _elements.Add(new KeyValuePair<AbstractNode, ILayoutElementHolder>(element, element));
            Arrange();
        }

        public void Arrange()
        {
            // Drops elements that were moved to another parent or removed, so they are no longer
            // positioned.
            _elements.RemoveAll(e => e.Key.Parent != this);
            float offset = 0, thickness = 0;
            bool first = true;
            foreach (var pair in _elements)
            {
                if (pair.Key.Hidden)
                    continue;
                var element = pair.Value.LayoutElementInterface;
                if (element == null)
                    continue;
                // Spacing goes only between placed elements. Vertical, Spacing 5, heights 20 and
                // 30 gives Y positions 0 and 25 and a length of 55.
                if (!first)
                    offset += Spacing;
                first = false;

                var size = element.PrefferedSize;
                var position = (int)System.Math.Round(offset);
                if (Vertical)
                {
                    element.ElementRect = new Rectangle(0, position, size.Width, size.Height);
                    offset += size.Height;
                    if (size.Width > thickness) thickness = size.Width;
                }
                else
                {
                    element.ElementRect = new Rectangle(position, 0, size.Width, size.Height);
                    offset += size.Width;
                    if (size.Height > thickness) thickness = size.Height;
                }
            }
            // Rounds up, so fractional spacing never makes the bounds smaller than the content.
            int length = (int)System.Math.Ceiling(offset), across = (int)System.Math.Ceiling(thickness);
            BoundingRect = Vertical ? new Rectangle(0, 0, across, length) : new Rectangle(0, 0, length, across);
        }

        public override void Update(GameTime time, Evtero.Models.TransformModel transformModel, Evtero.Models.AbstractModel[] customModels)
        {
            // Re-arranges before the base update, so children are positioned for this frame.
            Arrange();
            base.Update(time, transformModel, customModels);
        }
    }
}
