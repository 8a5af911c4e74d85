/*
 * Chooses the bonus animation from the response's progressive states. When any progressive state
 * has reached its size, the win lines are cleared and the progress panel's bar animation plays
 * instead of the regular bonus line animation. Otherwise the builder's bonus line animation runs
 * with the regular spin, anticipation and sound settings.
 */
namespace BRITEVEX.Machines.Slots.Games.Game332.ProgressPanels
{
    using System.Linq;

    using Evtero.Actions;

    using Networking.Model;

    using ReelsEngine.BaseGame;

    using Shared.API.Model.GameNRE;

    using Slots.Components.Animations;

    internal class PeterPanBonusAnimationComponent : BonusAnimationComponent
    {
        private readonly PeterPanProgressPanelComponent _progressPanelComponent;

        public PeterPanBonusAnimationComponent(PeterPanProgressPanelComponent progressPanelComponent)
        {
            _progressPanelComponent = progressPanelComponent;
        }

        protected override AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Completion is an exact equality between current progress and size, so progress past
            // the size does not count.
            if (response.ProgressiveStates.Any(p => p.currentProgress == p.progressiveSize))
            {
                // Clearing mutates the response itself, so any later code reading its win lines
                // sees an empty list.
                response.WinLines.Clear();
                return _progressPanelComponent.CreateProgressBarAnimation(response, GetRegularSoundModel());
            }

            return apb.BuildBonusLineAnimation(response.WinLines, response.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel());
        }
    }
}
