/*
 * Replaces the counter update with an OnFreeSpinEvent carrying the remaining free-spin count.
 * Nothing is done on the response that begins free spins.
 */
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Constants;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator
{
    public class FreeSpinsWithStickyWildIndicatorComponent : FixedFreeSpinsIndicatorComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        protected override void BeginFreeSpinsOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            // Skips the base handling entirely when free spins begin, including the hiding of the
            // indicator for additional free spins.
            if (IsBeginFreeSpins(current, previous)) return;

            base.BeginFreeSpinsOnParamedExited(current, previous);
        }

        protected override void UpdateIndicator(SpinResponseEx response)
        {
            // When the next spin is not a free spin, no event is sent.
            if(response.Spin.NextSpinWillBeFreeSpin)
                DispatchBubblingEvent(new OnFreeSpinEvent(response.FreeSpins.Count));
        }
    }
}
