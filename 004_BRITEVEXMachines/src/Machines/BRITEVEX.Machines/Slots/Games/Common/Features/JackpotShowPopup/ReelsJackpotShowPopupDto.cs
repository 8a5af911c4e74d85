/*
 * Holds the won (jackpot id, coin prize) pairs in the order the data builder found them. One
 * instance serves as both model and view DTO, and it stores the list it is given.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotShowPopup
{
    public class ReelsJackpotShowPopupDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly IReadOnlyList<KeyValuePair<int, double>> JackpotPrize;

        public ReelsJackpotShowPopupDto(IReadOnlyList<KeyValuePair<int, double>> jackpotPrize)
        {
            JackpotPrize = jackpotPrize;
        }
    }
}
