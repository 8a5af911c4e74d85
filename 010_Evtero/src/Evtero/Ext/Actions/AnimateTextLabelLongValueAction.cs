/*
 * Interpolates a whole number and writes it to every non-null label. ShownValue, which the double
 * variant also uses, recovers the currently shown number from label text.
 */
using System.Globalization;
using System.Linq;
using Evtero.Actions;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;

namespace Evtero.Ext.Actions
{
    public class AnimateTextLabelLongValueAction : InterpolateAction<long>
    {
        private readonly TextRendererNode[] _labels;

        public AnimateTextLabelLongValueAction(TextRendererNode[] labels, long value, float duration)
        {
            _labels = labels ?? new TextRendererNode[0];
            // The difference is scaled as a double and truncated toward zero, so counting from 0
            // to 10 at t = 0.55 shows 5.
            WithParameters(duration, 0L, value, (start, end, t) => start + (long)((end - start) * (double)t));
            ValueChange += ShowValue;
        }

        public override void Begin()
        {
            // The parsed double is truncated, so a shown "12.7" starts the count at 12.
            StartValue = (long)ShownValue(_labels);
            base.Begin();
        }

        private void ShowValue(long current)
        {
            foreach (var label in _labels)
            {
                if (label != null)
                    label.ChangeText(current);
            }
        }

        internal static double ShownValue(TextRendererNode[] labels)
        {
            var label = labels.FirstOrDefault(l => l != null);
            var text = label != null ? label.GetVisualText() : null;
            // Keeps only digits, '.' and '-', so "1,234.5 pts" becomes "1234.5". Text that still
            // fails to parse, or having no non-null label, yields 0.
            var digits = new string((text ?? string.Empty).Where(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            double current;
            return double.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out current) ? current : 0;
        }
    }
}
