/*
 * Reports the free-spin count upward as an OnFreeSpinEvent after each spin in free spins, skipping
 * scatter responses, for which the scatter minigame dispatches the updated count itself.
 */
using ReelsEngine.BaseGame.StateMachine.States;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Game35
{
    internal class SpookySchoolFreeSpinsIndicatorComponent : FreeSpinsIndicatorComponent
    {
        protected override void UpdateIndicator(SpinResponseEx response)
        {
            if (GameEnvironment.SlotState.IsFreespins && !response.IsScatter)
            {
                DispatchBubblingEvent(new OnFreeSpinEvent(response.FreeSpins.Count));
            }
        }
    }
}
