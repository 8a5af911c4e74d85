/*
 * Makes the stop-to-begin-free-spin transition build its animation lazily, from the
 * LovePandaActionPlanBuilder and that transition's response, after the base free-spin setup has
 * run.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game265
{
    class LovePandaFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            GameStateMachine<SpinResponseEx> gameStateMachine = GameEnvironment.GameStateMachine;
            // The builder is read once here and captured by the lambda, so later animations use
            // this same instance.
            LovePandaActionPlanBuilder apb = GameEnvironment.GetActionPlanBuilder<LovePandaActionPlanBuilder>();
            gameStateMachine.StopToBeginFreeSpin.SetLazyAnimation(r => CreateFreeSpinAnimation(apb, r));
        }
    }
}
