/*
 * Fits a string into a fixed width by dropping trailing characters and appending "...". There is
 * one version for BaseTextLabel and one for the V3 text renderer node, and after each change the
 * width is measured again through the renderer's TextBounds.
 */
using Evtero.Scene;

namespace Evtero.Ext
{
    public static class TextLabelExtensions
    {
        public static void SetTrimmedText(this BaseTextLabel label, string text)
        {
            text = text == null ? null : text.Trim();
            label.Text = text;
            int maxWidth = label.Model.Size.Width;
            // With no text, or with a width of zero or less, the trimmed text is left as it is.
            if (string.IsNullOrEmpty(text) || maxWidth <= 0)
                return;
            // Each pass removes one character and any whitespace that removal exposes, then
            // measures the text with "..." appended. For example, "Hello world" tries "Hello
            // worl..." and later "Hello..." with the space already gone. The loop ends when the
            // text fits or is empty; an empty text leaves "..." alone.
            while (label.TextLineRenderer.TextBounds.Width > maxWidth && text.Length > 0)
            {
                text = text.Remove(text.Length - 1).TrimEnd();
                label.Text = text + "...";
            }
        }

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
