using Evtero.Scene;

namespace Evtero.Ext
{
    public static class TextLabelExtensions
    {
        /// <summary>
        /// Shows the text, cut at the end with "..." when it is wider than the label (a label without width shows it all).
        /// </summary>
        public static void SetTrimmedText(this BaseTextLabel label, string text)
        {
            text = text == null ? null : text.Trim();
            label.Text = text;
            int maxWidth = label.Model.Size.Width;
            if (string.IsNullOrEmpty(text) || maxWidth <= 0)
                return;
            while (label.TextLineRenderer.TextBounds.Width > maxWidth && text.Length > 0)
            {
                text = text.Remove(text.Length - 1).TrimEnd();
                label.Text = text + "...";
            }
        }

        /// <summary>
        /// The same for a V3 text node: cut at the end with "..." when wider than the node (a node without width shows it all).
        /// </summary>
        public static void SetTrimmedText(this global::Evtero.Scene.V3.AbstractTextRendererNode node, string text)
        {
            text = text == null ? null : text.Trim();
            node.TextRenderer.Text = text;
            int maxWidth = node.BoundingRect.Width;
            if (string.IsNullOrEmpty(text) || maxWidth <= 0)
                return;
            while (node.TextRenderer.TextBounds.Width > maxWidth && text.Length > 0)
            {
                text = text.Remove(text.Length - 1).TrimEnd();
                node.TextRenderer.Text = text + "...";
            }
        }
    }
}
