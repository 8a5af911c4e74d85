/*
 * During free spins, sends the free-spin count upward as an OnFreeSpinEvent, except on responses
 * flagged as scatter. Outside free spins it does nothing.
 */
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game40
{
    internal class SpinovationsFreeSpinsIndicatorComponent : FreeSpinsIndicatorComponent
    {
        protected override void UpdateIndicator(SpinResponseEx response)
        {
            if (GameEnvironment.SlotState.IsFreespins && !response.IsScatter)
                DispatchBubblingEvent(new OnFreeSpinEvent(response.FreeSpins.Count));
        }
    }
}
