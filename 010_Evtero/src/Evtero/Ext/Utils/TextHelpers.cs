using System.Collections.Generic;
using Evtero.Components;
using Evtero.Scene;
using Evtero.Scene.V3;

namespace Evtero.Ext.Utils
{
    /// <summary>Reads and sets the text that text nodes draw.</summary>
    public static class TextHelpers
    {
        /// <summary>The text the node draws.</summary>
        public static string GetVisualText(this AbstractTextRendererNode node)
        {
            return node.TextRenderer.Text;
        }

        /// <summary>The text the node draws used as a format ("... {0} ..."), filled with the arguments.</summary>
        public static string GetFormattedText(this AbstractTextRendererNode node, params object[] args)
        {
            return string.Format(node.TextRenderer.Text ?? string.Empty, args);
        }

        /// <summary>
        /// An empty node standing at the middle of the text node's rect, hung in the text node's parent (beside it): a target
        /// that flying objects can move onto while the text itself keeps changing.
        /// </summary>
        public static ContainerNode CreateTextAnchor(this AbstractTextRendererNode node)
        {
            var anchor = new ContainerNode(node.Game);
            var rect = node.BoundingRect;
            var middle = node.CalculateLocalToWorld(new Vector2D(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f));
            if (node.Parent != null)
            {
                anchor.TransformModel.Position = node.Parent.CalculateWorldToLocal(middle);
                node.Parent.AddChild(anchor);
            }
            else
            {
                anchor.TransformModel.Position = middle;
            }
            return anchor;
        }

        /// <summary>Sets the text of the node when it is a text node, else of every text node under it.</summary>
        public static void ChangeText(this AbstractNode node, string text)
        {
            var textNode = node as AbstractTextRendererNode;
            if (textNode != null)
            {
                textNode.TextRenderer.Text = text;
                return;
            }
            foreach (var child in node.Children)
                child.ChangeText(text);
        }

        /// <summary>Shows the number comma separated (1,234,567).</summary>
        public static void ChangeText(this AbstractNode node, long value)
        {
            node.ChangeText(value.ToCommaSeparatedString());
        }

        /// <summary>A prize pool or other counted amount, comma separated (as the older SceneObject overload of the mini games shows it).</summary>
        public static void ChangeText(this AbstractNode node, double value)
        {
            node.ChangeText(value.ToCommaSeparatedString());
        }

        /// <summary>
        /// Sets the text of every text label in the older scene object's tree (the object itself included), and of the
        /// text nodes of the V3 nodes it hosts.
        /// </summary>
        public static void ChangeText(this SceneObject sceneObject, string text)
        {
            var host = sceneObject as NodeSceneObject;
            if (host != null)
            {
                host.Node.ChangeText(text);
                return;
            }
            var label = sceneObject as BaseTextLabel;
            if (label != null)
                label.Text = text;
            var multiline = sceneObject as MultilineTextLabel;
            if (multiline != null)
                multiline.Text = text;
            var children = sceneObject.Components.All;
            for (int i = 0; i < children.Count; i++)
            {
                var child = children[i] as SceneObject;
                var node = children[i] as AbstractNode;
                if (child != null)
                    child.ChangeText(text);
                else if (node != null)
                    node.ChangeText(text);
            }
        }

        /// <summary>A counted value (a jackpot's prize pool) on an older scene object: comma separated, as the nodes show it.</summary>
        public static void ChangeText(this SceneObject sceneObject, double value)
        {
            sceneObject.ChangeText(((long)value).ToCommaSeparatedString());
        }

        public static void ChangeText(this IEnumerable<AbstractNode> nodes, string text)
        {
            foreach (var node in nodes)
                node.ChangeText(text);
        }

        public static void ChangeText(this IEnumerable<AbstractNode> nodes, long value)
        {
            nodes.ChangeText(value.ToCommaSeparatedString());
        }

        /// <summary>A counted value (a progress animator's): its whole part, as the long overload shows it.</summary>
        public static void ChangeText(this IEnumerable<AbstractNode> nodes, double value)
        {
            nodes.ChangeText((long)value);
        }
    }
}
