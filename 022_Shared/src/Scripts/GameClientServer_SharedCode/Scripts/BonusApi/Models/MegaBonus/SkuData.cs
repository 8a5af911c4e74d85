/*
 * Mega bonus wedge and spin data. A WinWedge holds SkuUnit arrays both directly and inside
 * AdditionalWin entries. Each SkuUnit pairs a SkuId with SkuData carrying an amount.
 */
using SYDENOR.Common.Dto;
using SYDENOR.Common.Model;

namespace BRITEVEX.Bonuses.API.Models.MegaBonus
{
    public class AdditionalWin : IDto
    {
        public string type;
        public SkuUnit skuUnit;
        public double multiplier;
    }

    public class SkuData : IDto
    {
        public double amount;
    }

    public class SkuUnit : IDto
    {
        public SkuData skuData;
        public SkuId skuId;
    }

    public class SpinMegaBonusResponse
    {
        public double totalAmount;
        public double megaBonusAmount;
        public double likeBonusAmount;
        public double friendsBonusAmount;
        public int winId;
        public int friendsPercent;
        public int likePercent;
        public double bonusIfLiked;
        public long bonusId;
        /// <summary>
        /// Nullable, so a reply without a tier leaves it null rather than 0.
        /// </summary>
        public int? tierId;
        public int progressiveBlackWedgeCount;
    }

    public class WinWedge : IDto
    {
        public AdditionalWin[] additionalWins;
        public SkuUnit[] skuUnits;
    }
}
