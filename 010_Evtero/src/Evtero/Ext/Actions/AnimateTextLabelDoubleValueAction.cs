/*
 * Counts a set of text labels up or down to a target double over a duration. The count starts from
 * whatever number the first non-null label currently shows, and each interpolated value goes to
 * every non-null label through ShowValue.
 */
using Evtero.Actions;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;

namespace Evtero.Ext.Actions
{
    public class AnimateTextLabelDoubleValueAction : InterpolateAction<double>
    {
        private readonly TextRendererNode[] _labels;

        public AnimateTextLabelDoubleValueAction(TextRendererNode[] labels, double value, float duration)
        {
            _labels = labels ?? new TextRendererNode[0];
            WithParameters(duration, 0d, value, (start, end, t) => start + (end - start) * t);
            ValueChange += ShowValue;
        }

        public override void Begin()
        {
            // Reading the start at Begin lets the count continue from the label text shown at that
            // moment.
            StartValue = AnimateTextLabelLongValueAction.ShownValue(_labels);
            base.Begin();
        }

        private void ShowValue(double current)
        {
            foreach (var label in _labels)
            {
                if (label != null)
                    label.ChangeText(current);
            }
        }
    }
}
