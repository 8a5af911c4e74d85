/*
 * Replaces the Game309 free-spin start animation. When the stop-to-begin-free-spin transition
 * runs, it builds the free-spin line animation from that spin's response.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using StateMachineExtensions = BRITEVEX.Machines.Slots.StateMachineExtensions;

namespace BRITEVEX.Machines.Slots.Games.Game309
{
  class LilGenieFreespinAnimationComponent : FreespinAnimationComponent
  {
    protected override void OnInitialize()
    {
      base.OnInitialize();
      var gameMachine = GameEnvironment.GameStateMachine;
      // The builder is fetched once here and captured by the lambda. The environment must already
      // hold a LilGenieActionPlanBuilder at this point, and a builder swapped in later is not
      // seen.
      var apb = GameEnvironment.GetActionPlanBuilder<LilGenieActionPlanBuilder>();
      StateMachineExtensions.SetLazyAnimation(gameMachine.StopToBeginFreeSpin,
        (SpinResponseEx r) => CreateFreeSpinAnimation(apb, r));
    }

    protected virtual AbstractIntervalAction CreateFreeSpinAnimation(LilGenieActionPlanBuilder apb,
      SpinResponseEx response)
    {
      return apb.BuildFreeSpinsLineAnimation(response.WinLines, response.ViewReels,
        GameEnvironment.GameConfig.FreeSpinConfig,
        GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel());
    }
  }
}
