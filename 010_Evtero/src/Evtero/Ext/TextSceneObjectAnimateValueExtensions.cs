/*
 * Counts one or more TextSceneObject labels from the number they show to a target value. Null
 * entries are dropped, and the start value is parsed from the first label with non-empty text.
 * Each interpolation step writes the same formatted string to every label: the double animation
 * keeps fractional digits and the long animation does not. The single-object overloads wrap the
 * object in a one-element array and reuse the collection path.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.Scene;

namespace Evtero.Ext
{
    public static class TextSceneObjectAnimateValueExtensions
    {
        public static AbstractIntervalAction GetAnimateDoubleValueAction(this IEnumerable<TextSceneObject> texts, double value, float duration)
        {
            // The filtered array is captured by the ValueChange handler, so the set of labels is
            // fixed when the action is built. Later changes to the source collection have no
            // effect on it.
            var labels = texts.Where(t => t != null).ToArray();
            var action = new InterpolateAction<double>()
                .WithParameters(duration, CurrentValue(labels), value, (start, end, t) => start + (end - start) * t);
            action.ValueChange += current => SetText(labels, current.ToCommaSeparatedStringWithFractional());
            return action;
        }

        public static AbstractIntervalAction GetAnimateLongValueAction(this IEnumerable<TextSceneObject> texts, long value, float duration)
        {
            var labels = texts.Where(t => t != null).ToArray();
            var action = new InterpolateAction<long>()
                .WithParameters(duration, (long)CurrentValue(labels), value, (start, end, t) => start + (long)((end - start) * (double)t));
            action.ValueChange += current => SetText(labels, current.ToCommaSeparatedString());
            return action;
        }

        public static AbstractIntervalAction GetAnimateDoubleValueAction(this TextSceneObject text, double value, float duration)
        {
            return new[] { text }.GetAnimateDoubleValueAction(value, duration);
        }

        public static AbstractIntervalAction GetAnimateLongValueAction(this TextSceneObject text, long value, float duration)
        {
            return new[] { text }.GetAnimateLongValueAction(value, duration);
        }

        public static Task AnimateDoubleValueAsync(this TextSceneObject text, double value, float duration)
        {
            // Builds the double action and starts it on the text object itself. The returned task
            // comes from StartActionAsync.
            return text.StartActionAsync(text.GetAnimateDoubleValueAction(value, duration));
        }

        private static double CurrentValue(TextSceneObject[] labels)
        {
            // Labels with empty text are skipped: labels "" and "1500" start at 1500. If every
            // label is empty, the start value is 0.
            var text = labels.Select(l => l.Text).FirstOrDefault(t => !string.IsNullOrEmpty(t));
            var digits = new string((text ?? string.Empty).Where(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            double current;
            return double.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out current) ? current : 0;
        }

        private static void SetText(TextSceneObject[] labels, string text)
        {
            foreach (var label in labels)
                label.Text = text;
        }
    }
}
