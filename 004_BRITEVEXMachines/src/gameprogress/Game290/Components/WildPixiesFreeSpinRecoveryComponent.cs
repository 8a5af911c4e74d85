/*
 * Registers the lazy animation for the state machine's move from init into free-spin recovery. The
 * lambda runs at transition time with that response and asks the Wild Pixies action plan builder
 * for the free-spins wild animation of its view reels.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game290.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
    internal class WildPixiesFreeSpinRecoveryComponent : SlotComponentBase
    {
        protected override void OnInitialize()
        {
            var apb = GameEnvironment.GetActionPlanBuilder<WildPixiesActionPlanBuilder>();
            GameStateMachine<SpinResponseEx> stateMachine = GameEnvironment.GameStateMachine;
            stateMachine.InitToFreeSpinRecovery.SetLazyAnimation(
                (SpinResponseEx r) => { return apb.BuildFreeSpinsWildAnimation(r.ViewReels); });
        }
    }
}
