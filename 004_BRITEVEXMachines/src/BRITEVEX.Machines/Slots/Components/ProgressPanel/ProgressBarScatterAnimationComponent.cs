/*
 * Scatter animation component that puts the progress panel's bar animation, with the regular sound
 * model, before the base scatter line animation. SequenceAction finishes the bar animation before
 * the scatter line animation begins.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
    internal class ProgressBarScatterAnimationComponent : ScatterAnimationComponent
    {
        private readonly ProgressPanelComponent _progressPanelComponent;

        public ProgressBarScatterAnimationComponent(ProgressPanelComponent progressPanelComponent)
        {
            _progressPanelComponent = progressPanelComponent;
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new SequenceAction(
                _progressPanelComponent.CreateProgressBarAnimation(response, GetRegularSoundModel()),
                base.BuildScatterLineAnimation(apb, response));
        }
    }
}
