/*
 * Popup event data that carries the repeat-win prize pool to the welcome coin-grab popup.
 */
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinRepeatWinAmount
{
    public class CoinsGrabRepeatWinAmountShowPopupEventInfo : IShowPopupEventInfo
    {
        public readonly double PrizePool;

        public CoinsGrabRepeatWinAmountShowPopupEventInfo(double prizePool)
        {
            PrizePool = prizePool;
        }
    }
}
