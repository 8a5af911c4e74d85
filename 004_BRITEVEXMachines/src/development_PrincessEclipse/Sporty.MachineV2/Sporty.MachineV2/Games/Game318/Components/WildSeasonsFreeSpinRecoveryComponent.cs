/*
 * On recovery into free spins, the transition gets a lazily built free-spins wild animation, made
 * from that response's view reels.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsFreeSpinRecoveryComponent : SlotComponentBase
    {
        protected override void OnInitialize()
        {
            var apb = GameEnvironment.GetActionPlanBuilder<WildSeasonsActionPlanBuilder>();
            GameEnvironment.GameStateMachine.InitToFreeSpinRecovery.SetLazyAnimation(r =>
                apb.BuildFreeSpinsWildAnimation(r.ViewReels, true));
        }
    }
}
