using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;

namespace Evtero.Ext
{
    /// <summary>
    /// Counts the number a V3 text node shows from the number it shows now to a new value, comma separated, on the
    /// node's frames (as TextSceneObjectAnimateValueExtensions does for the older text labels).
    /// </summary>
    public static class TextNodeAnimateValueExtensions
    {
        /// <summary>Counts the text to <paramref name="value"/> in whole numbers over <paramref name="duration"/> ms; completes when it shows it.</summary>
        public static Task AnimateLongValue(this AbstractTextRendererNode node, long value, float duration)
        {
            return node.StartActionAsync(node.GetAnimateLongValueAction(value, duration));
        }

        /// <summary>The action counting the text to <paramref name="value"/> in whole numbers over <paramref name="duration"/> ms, from what it shows now.</summary>
        public static AbstractIntervalAction GetAnimateLongValueAction(this AbstractTextRendererNode node, long value, float duration)
        {
            var action = new InterpolateAction<long>()
                .WithParameters(duration, (long)CurrentValue(node), value, (start, end, t) => start + (long)((end - start) * (double)t));
            action.ValueChange += current => node.ChangeText(current);
            return action;
        }

        // The number the node shows ("1,250" is 1250); 0 when it shows none.
        private static double CurrentValue(AbstractTextRendererNode node)
        {
            var text = node.GetVisualText();
            var digits = new string((text ?? string.Empty).Where(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            double current;
            return double.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out current) ? current : 0;
        }
    }
}
