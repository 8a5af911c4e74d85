/*
 * An event holding one win amount as a double, set once at construction.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.ManualBalance
{
    public class ManualWinAmountEvent : IEvent
    {
        public double WinAmount;

        public ManualWinAmountEvent(double winAmount)
        {
            WinAmount = winAmount;
        }
    }
}
