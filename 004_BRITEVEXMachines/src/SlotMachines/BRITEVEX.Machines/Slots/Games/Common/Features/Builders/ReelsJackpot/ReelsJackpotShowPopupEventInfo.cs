/*
 * Popup event payload holding the jackpot's position in the DTO's info list, which is not its id,
 * and the prize pool to display.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot
{
    using Common.ShowPopupComponent.Contracts;

    public class ReelsJackpotShowPopupEventInfo : IShowPopupEventInfo
    {        
        public readonly int JackpotIndex;
        public readonly double PrizePool;

        public ReelsJackpotShowPopupEventInfo(int jackpotIndex, double prizePool)
        {            
            JackpotIndex = jackpotIndex;
            PrizePool = prizePool;
        }
    }
}
