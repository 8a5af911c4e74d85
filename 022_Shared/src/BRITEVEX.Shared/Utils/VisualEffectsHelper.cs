/*
 * Sizes a strike-through sprite to the digits in a bitmap text label. It measures the label three
 * times: without the number, with a ten-digit reference value, and with the real value. The sprite
 * is then scaled horizontally by the width of the real digits as a fraction of the reference
 * digits' width.
 */
using System.Globalization;
using Evtero;
using Evtero.Ext;
using Evtero.Renderers;
using Evtero.Scene.V3;

namespace SYDENOR.Common.Utils
{
    public class VisualEffectsHelper
    {
        public static void SetTextWithCrossLine(BitmapTextNode textNode, SpriteNode crossLineNode,
            string textWithoutDigits, string textWithDigits, double value)
        {
            textNode.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, textWithoutDigits);
            var textWidthWithoutDigits = textNode.TextRenderer.TextBounds.Width;
            textNode.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, textWithDigits,
                1234567890.ToCommaSeparatedString());
            var textWidthWith10Digits = textNode.TextRenderer.TextBounds.Width;
            var max10DigitsWidth = textWidthWith10Digits - textWidthWithoutDigits;

            // Measured last so the label is left showing the real value.
            textNode.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, textWithDigits,
                value.ToCommaSeparatedString());
            var actualWidth = textNode.TextRenderer.TextBounds.Width;
            // Reduces to (actualWidth - textWidthWithoutDigits) / max10DigitsWidth. If the
            // reference digits add 200 px and the value's digits add 100 px, the scale is 0.5.
            var targetLineWidth = (actualWidth - textWidthWith10Digits + max10DigitsWidth) * 1.0f / max10DigitsWidth;

            // When the text is wider than the renderer's size, the scale shrinks by the ratio of
            // available to measured width; 300 px of text in a 240 px box multiplies it by 0.8.
            if (actualWidth > textNode.TextRenderer.Size.Width)
            {
                targetLineWidth = targetLineWidth * (textNode.TextRenderer.Size.Width * 1.0f / actualWidth);
            }

            // The 1.04 factor stretches the line slightly past the measured digit width.
            crossLineNode.TransformModel.Scale = new Vector2D(targetLineWidth * 1.04f, 1.0f);
        }
    }
}
