/*
 * Animates a progress bar's numeric value linearly from its current value to the target over the
 * given duration. It returns the task from starting the action on the bar.
 */
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.SceneV2.Widgets;

namespace Evtero.Ext
{
    public static class ProgressBarExtensions
    {
        public static Task AnimateValue(this ProgressBar bar, float value, float duration)
        {
            var action = new InterpolateAction<float>()
                .WithParameters(duration, bar.Numeric.Value, value, (start, end, t) => start + (end - start) * t);
            action.ValueChange += current => bar.Numeric.Value = current;
            return bar.StartActionAsync(action);
        }
    }
}
