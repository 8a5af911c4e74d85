/*
 * Reads and writes text on scene content in both node models. The ChangeText overloads find every
 * text target under a node or scene object. A text renderer node takes the text directly, and any
 * other node passes it on to all its children. A scene object either hands the text to the node it
 * hosts, or sets it on a label and also passes it on to its components. The numeric overloads turn
 * the number into text with ToCommaSeparatedString first.
 */
using System.Collections.Generic;
using Evtero.Scene;
using Evtero.Scene.V3;

namespace Evtero.Ext.Utils
{
    public static class TextHelpers
    {
        public static string GetVisualText(this AbstractTextRendererNode node)
        {
            return node.TextRenderer.Text;
        }

        public static string GetFormattedText(this AbstractTextRendererNode node, params object[] args)
        {
            // The renderer's current text is used as the format string, so "Win: {0}" with 500
            // gives "Win: 500". Null text gives an empty result.
            return string.Format(node.TextRenderer.Text ?? string.Empty, args);
        }

        /// <summary>
        /// Builds an empty container placed at the center of the node's bounding rectangle. The
        /// center is converted to world space and then into the parent's local space so it lines up
        /// with the text. The container is added to the parent, or left unattached at the world
        /// position when the node has no parent.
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

        public static void ChangeText(this AbstractNode node, string text)
        {
            var textNode = node as AbstractTextRendererNode;
            // A text node ends the recursion, so its own children are not changed.
            if (textNode != null)
            {
                textNode.TextRenderer.Text = text;
                return;
            }
            foreach (var child in node.Children)
                child.ChangeText(text);
        }

        public static void ChangeText(this AbstractNode node, long value)
        {
            node.ChangeText(value.ToCommaSeparatedString());
        }

        public static void ChangeText(this AbstractNode node, double value)
        {
            node.ChangeText(value.ToCommaSeparatedString());
        }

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
            // Components are still visited after a label has been set. Each component is treated
            // as a SceneObject when it is one, otherwise as an AbstractNode, and any other
            // component is skipped.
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

        public static void ChangeText(this SceneObject sceneObject, double value)
        {
            // The fraction is cut before formatting, so 1234.9 is formatted as 1234. The
            // AbstractNode double overload passes the double through without this cast.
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

        public static void ChangeText(this IEnumerable<AbstractNode> nodes, double value)
        {
            // Cuts the value toward zero, so -2.7 becomes -2, before the long overload formats it.
            nodes.ChangeText((long)value);
        }
    }
}
