/*
 * Free spin animation component that plays the progress panel's bar animation before each base
 * animation. During free spins the bar uses the environment's free spin sound model. In the
 * scatter animation it uses the regular sound model. SequenceAction runs the bar animation to its
 * end before the base animation starts.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
    internal class ProgressBarFreeSpinsAnimationComponent : FreespinAnimationComponent
    {
        private readonly ProgressPanelComponent _progressPanelComponent;

        public ProgressBarFreeSpinsAnimationComponent(ProgressPanelComponent progressPanelComponent)
        {
            _progressPanelComponent = progressPanelComponent;
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new SequenceAction(
                _progressPanelComponent.CreateProgressBarAnimation(response, GameEnvironment.FreeSpinSoundModel),
                base.CreateFreeSpinAnimation(apb, response));
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new SequenceAction(
                _progressPanelComponent.CreateProgressBarAnimation(response, GetRegularSoundModel()),
                base.CreateScatterAnimation(apb, response));
        }
    }
}
