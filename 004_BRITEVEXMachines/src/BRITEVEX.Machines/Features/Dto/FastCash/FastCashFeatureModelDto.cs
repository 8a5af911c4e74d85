/*
 * Carries a fast cash feature result: a total win amount plus one item per contributing icon,
 * giving that icon's id, position, location and individual win. Both classes only store their
 * constructor arguments.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash
{
    public class FastCashFeatureModelDto : IFeatureModelDto, IFeatureViewDto
    {
        /// <summary>
        /// Stored as given; nothing here checks that it equals the sum of the items' WinAmount
        /// values.
        /// </summary>
        public readonly double TotalWinAmount;
        public readonly FastCashFeatureItemInfo[] FastCashFeatureItemInfos;

        public FastCashFeatureModelDto(double totalWinAmount, FastCashFeatureItemInfo[] fastCashFeatureItemInfos)
        {
            TotalWinAmount = totalWinAmount;
            FastCashFeatureItemInfos = fastCashFeatureItemInfos;
        }
    }
    
    public class FastCashFeatureItemInfo
    {
        public readonly IIconLocation IconLocation;
        public readonly int IconId;
        public readonly int IconPosition;
        public readonly double WinAmount;

        public FastCashFeatureItemInfo(int iconId, int iconPosition, IIconLocation iconLocation, double winAmount)
        {
            IconId = iconId;
            IconPosition = iconPosition;
            IconLocation = iconLocation;
            WinAmount = winAmount;
        }
    }
}
