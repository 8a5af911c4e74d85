using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.Scene;

namespace Evtero.Ext
{
    /// <summary>
    /// Counts the number a text (or several texts showing the same number, like a panel's win labels) shows from the
    /// number it shows now to a new value, comma separated: with fractions (double) or whole (long).
    /// </summary>
    public static class TextSceneObjectAnimateValueExtensions
    {
        /// <summary>The action counting the texts to <paramref name="value"/> over <paramref name="duration"/> ms, with fractions.</summary>
        public static AbstractIntervalAction GetAnimateDoubleValueAction(this IEnumerable<TextSceneObject> texts, double value, float duration)
        {
            var labels = texts.Where(t => t != null).ToArray();
            var action = new InterpolateAction<double>()
                .WithParameters(duration, CurrentValue(labels), value, (start, end, t) => start + (end - start) * t);
            action.ValueChange += current => SetText(labels, current.ToCommaSeparatedStringWithFractional());
            return action;
        }

        /// <summary>The action counting the texts to <paramref name="value"/> over <paramref name="duration"/> ms, whole numbers.</summary>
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

        /// <summary>Counts the text to <paramref name="value"/> with fractions and completes when it shows it.</summary>
        public static Task AnimateDoubleValueAsync(this TextSceneObject text, double value, float duration)
        {
            return text.StartActionAsync(text.GetAnimateDoubleValueAction(value, duration));
        }

        /// <summary>Counts the text to <paramref name="value"/> in whole numbers and completes when it shows it.</summary>
        public static Task AnimateLongValueAsync(this TextSceneObject text, long value, float duration)
        {
            return text.StartActionAsync(text.GetAnimateLongValueAction(value, duration));
        }

        // The number the first text shows ("1,250.50" is 1250.5); 0 when it shows none.
        private static double CurrentValue(TextSceneObject[] labels)
        {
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
