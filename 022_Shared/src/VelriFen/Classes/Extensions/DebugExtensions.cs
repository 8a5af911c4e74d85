/*
 * Adds an outline of a node's BoundingRect as four DebugLineNode children of a container, first
 * replacing any debug lines that container already holds.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.DebugArea;
using SYDENOR.Common.Utils;

namespace SYDENOR.Common.DebugArea {
    public static class DebugExtensions
    {
        public static void AddDebugBorders(this AbstractNode node, Color color, ContainerNode holder = null)
        {
            // Uses holder when one is given; with no holder, uses the node itself if it is a
            // ContainerNode; otherwise the result is null and the call throws.
            var containerNode = holder == null && node is ContainerNode ? (ContainerNode) node : holder;
            if (containerNode == null)
                throw new ArgumentNullException(nameof(holder));
            // Clears existing DebugLineNode children through a ToArray snapshot, so repeated calls
            // don't stack borders.
            containerNode.Children.Where(c => c is DebugLineNode).ToArray().Each(l => l.Parent.RemoveChild(l));

            var rect = node.BoundingRect;
            var line1 = new DebugLineNode(node.Game, rect.Position(), new Vector2D(rect.X, rect.Y + rect.Height), color);
            containerNode.AddChild(line1);

            var line2 = new DebugLineNode(node.Game, new Vector2D(rect.X, rect.Y + rect.Height),
                new Vector2D(rect.X + rect.Width, rect.Y + rect.Height), color);
            containerNode.AddChild(line2);

            var line3 = new DebugLineNode(node.Game, new Vector2D(rect.X + rect.Width, rect.Y + rect.Height),
                new Vector2D(rect.X + rect.Width, rect.Y), color);
            containerNode.AddChild(line3);

            var line4 = new DebugLineNode(node.Game, new Vector2D(rect.X + rect.Width, rect.Y),
                rect.Position(), color);
            containerNode.AddChild(line4);
        }
    }
}
