/*
 * Registers a lazy animation for the init-to-free-spin-recovery transition. Given the response, it
 * re-sticks every wild found in the response's view reels.
 */
using Evtero.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game311
{
    internal class GorillaGemsFreeSpinRecoveryComponent : SlotComponentBase
    {
        protected override void OnInitialize()
        {
			var apb = GameEnvironment.GetActionPlanBuilder<GorillaGemsActionPlanBuilder>();
			var stateMachine = GameEnvironment.GameStateMachine;
	        // The animation is built from each response when it is needed, not here at
	        // initialization.
	        stateMachine.InitToFreeSpinRecovery.SetLazyAnimation(
		        response => apb.BuildFreeSpinsRecoveryAnimation(response.ViewReels));
        }
    }
}
