using System.Collections.Generic;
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

        public static void ChangeText(this IEnumerable<AbstractNode> nodes, string text)
        {
            foreach (var node in nodes)
                node.ChangeText(text);
        }

        public static void ChangeText(this IEnumerable<AbstractNode> nodes, long value)
        {
            nodes.ChangeText(value.ToCommaSeparatedString());
        }
    }
}
