/*
 * Plays the progress panel's bar animation for the response first, then the inherited scatter line
 * animation, as one sequence using the regular sound model.
 */
namespace BRITEVEX.Machines.Slots.Games.Game332.ProgressPanels
{
    using Evtero.Actions;

    using Networking.Model;

    using ReelsEngine.BaseGame;

    using Slots.Components.Animations;

    internal class PeterPanScatterAnimationComponent : ScatterAnimationComponent
    {
        private readonly PeterPanProgressPanelComponent _progressPanelComponent;

        public PeterPanScatterAnimationComponent(PeterPanProgressPanelComponent progressPanelComponent)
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
