/*
 * Carries a win amount that ManualBalanceComponent applies to the balance as a win.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.ManualBalance
{
    public class ManualBalanceEvent : IEvent
    {
        public double WinAmount;

        public ManualBalanceEvent(double winAmount)
        {
            WinAmount = winAmount;
        }
    }
}
