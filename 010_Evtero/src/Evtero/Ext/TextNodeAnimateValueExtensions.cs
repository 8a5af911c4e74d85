/*
 * Animates a V3 text node from the number it currently shows to a target value. The starting
 * number is parsed from the text on display, and each interpolation step writes the current value
 * back through ChangeText as a comma-separated long.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;

namespace Evtero.Ext
{
    public static class TextNodeAnimateValueExtensions
    {
        public static Task AnimateLongValue(this AbstractTextRendererNode node, long value, float duration)
        {
            return node.StartActionAsync(node.GetAnimateLongValueAction(value, duration));
        }

        public static AbstractIntervalAction GetAnimateLongValueAction(this AbstractTextRendererNode node, long value, float duration)
        {
            var action = new InterpolateAction<long>()
                .WithParameters(duration, (long)CurrentValue(node), value, (start, end, t) => start + (long)((end - start) * (double)t));
            action.ValueChange += current => node.ChangeText(current);
            return action;
        }

        private static double CurrentValue(AbstractTextRendererNode node)
        {
            var text = node.GetVisualText();
            // Only digits, dots and minus signs are kept, so "$1,234.5" parses as 1234.5. Text
            // that cannot be parsed, such as empty text or "1.2.3", makes the animation start at
            // 0.
            var digits = new string((text ?? string.Empty).Where(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            double current;
            return double.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out current) ? current : 0;
        }
    }
}
