/*
 * Event that carries a single blast icon win amount.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature
{
    public class BlastIconWinAmountEvent : IEvent
    {
        public readonly double WinAmount;

        public BlastIconWinAmountEvent(double winAmount)
        {
            WinAmount = winAmount;
        }
    }
}
