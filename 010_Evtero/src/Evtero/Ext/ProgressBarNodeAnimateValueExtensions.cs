using Evtero.Actions;
using Evtero.Scene.V3.Widgets;

namespace Evtero.Ext
{
    /// <summary>
    /// Moves a V3 progress bar's value from one value to another on the node's frames (as
    /// TextNodeAnimateValueExtensions counts a text's number).
    /// </summary>
    public static class ProgressBarNodeAnimateValueExtensions
    {
        /// <summary>The action moving the bar's value from <paramref name="from"/> to <paramref name="to"/> over <paramref name="duration"/> ms.</summary>
        public static AbstractIntervalAction GetAnimateProgressBarValueAction(this ProgressBarNode node, float from, float to, float duration)
        {
            var action = new InterpolateAction<float>()
                .WithParameters(duration, from, to, (start, end, t) => start + (end - start) * t);
            action.ValueChange += current => node.Numeric.Value = current;
            return action;
        }
    }
}
