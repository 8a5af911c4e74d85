using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.SceneV2.Widgets;

namespace Evtero.Ext
{
    public static class ProgressBarExtensions
    {
        /// <summary>
        /// Moves the bar's value from where it stands to <paramref name="value"/> over <paramref name="duration"/> ms on the
        /// game's frames (the bar plays its own action along as its value changes); the task ends at the value.
        /// </summary>
        public static Task AnimateValue(this ProgressBar bar, float value, float duration)
        {
            var action = new InterpolateAction<float>()
                .WithParameters(duration, bar.Numeric.Value, value, (start, end, t) => start + (end - start) * t);
            action.ValueChange += current => bar.Numeric.Value = current;
            return bar.StartActionAsync(action);
        }
    }
}
