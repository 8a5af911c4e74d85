/*
 * Interval event data that pairs a wait action, passed to the base class, with a win amount stored
 * as a long.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
    using global::ReelsEngine.BaseGame;
    using BRITEVEX.SlotEventDispatcher.EventData;

    internal class WaitEventDataWithAmount : AbstractIntervalEventData
    {
        public readonly long WinAmount;
        public WaitEventDataWithAmount(WaitAction waitAction, long winAmount) : base(waitAction)
        {
            WinAmount = winAmount;
        }
    }
}
