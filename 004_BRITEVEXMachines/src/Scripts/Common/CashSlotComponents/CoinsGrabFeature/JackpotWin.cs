/*
 * Carries a jackpot win amount, a total win amount and a WaitAction created with each instance;
 * JackpotWinData wraps one of these as event data.
 */
using ReelsEngine.BaseGame;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature
{
    public class JackpotWin
    {
        public double     WinAmount;
        public double     TotalWinAmount;
        public WaitAction WaitAction = new WaitAction();
    }

    public class JackpotWinData : BaseEventData<JackpotWin>
    {
        public JackpotWinData(JackpotWin value) : base(value)
        {
        }
    }
}
