/*
 * Builds, without starting, an action that moves a progress bar node's numeric value linearly from
 * one value to another. The caller decides when to run it and must start it for anything to
 * change.
 */
using Evtero.Actions;
using Evtero.Scene.V3.Widgets;

namespace Evtero.Ext
{
    public static class ProgressBarNodeAnimateValueExtensions
    {
        public static AbstractIntervalAction GetAnimateProgressBarValueAction(this ProgressBarNode node, float from, float to, float duration)
        {
            var action = new InterpolateAction<float>()
                .WithParameters(duration, from, to, (start, end, t) => start + (end - start) * t);
            action.ValueChange += current => node.Numeric.Value = current;
            return action;
        }
    }
}
