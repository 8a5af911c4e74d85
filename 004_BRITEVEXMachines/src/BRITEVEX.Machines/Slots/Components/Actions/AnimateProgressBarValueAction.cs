/*
 * Wraps a progress bar animation as an action. The bar, target value and duration are fixed at
 * construction. Build asks the bar for an interval action that starts from the bar's numeric value
 * at the moment Build runs.
 */
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public class AnimateProgressBarValueAction : BaseAction
    {
        private readonly ProgressBarNode _progressBar;
        private readonly float _to;
        private readonly float _duration;

        public AnimateProgressBarValueAction(ProgressBarNode progressBar, float to, float duration)
        {
            _progressBar = progressBar;
            _to = to;
            _duration = duration;
        }

        protected override AbstractIntervalAction Build()
        {
            return _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, _to, _duration);
        }
    }
}
