/*
 * Builds a bonus animation that plays the progress panel's progress-bar animation first, using the
 * free-spin sound model, and then the inherited bonus animation for the same spin response.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
  internal class ProgressBarBonusAnimationComponent : BonusAnimationComponent
  {
    private readonly ProgressPanelComponent _progressPanelComponent;

    public ProgressBarBonusAnimationComponent(ProgressPanelComponent progressPanelComponent)
    {
      _progressPanelComponent = progressPanelComponent;
    }

    protected override AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
    {
      // The sequence runs its children in order, so the bonus animation starts only after the
      // progress bar animation ends.
      return new SequenceAction(
        _progressPanelComponent.CreateProgressBarAnimation(response,GameEnvironment.FreeSpinSoundModel),
        base.CreateBonusAnimation(apb, response)
      );
    }
  }
}
