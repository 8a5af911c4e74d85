using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    /// <summary>
    /// Moves a progress bar's value from the value it has when the action begins to <c>to</c> over the duration
    /// (ms), as SuperBonusPromotionActionSource fills the bar after the flying icons land.
    /// </summary>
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
