/*
 * Lotto bonus data shapes: a collect reply, winning ids with and without a BonusInfoBase base, and
 * a spin reply with a nested class of multipliers and selected indexes.
 */
using System.Collections.Generic;
using SYDENOR.Common.Dto;

namespace BRITEVEX.Bonuses.API.Models.LottoBonus
{
    public class CollectLottoBonusResponse
    {
        public double balance;
        public long bonusId;
        public string bonusOperationStatus;
        public string bonusType;
        /// <summary>
        /// Nullable, so a reply without a value stays distinct from zero.
        /// </summary>
        public double? bonusValue;
        public string evidenceToken;
    }

    public class LottoBonusAdditionalInfo : BonusInfoBase
    {
        public int[] winIds;
    }

    /// <summary>
    /// Same winIds shape as LottoBonusAdditionalInfo, but not a BonusInfoBase.
    /// </summary>
    public class LottoBonusInfo
    {
        public int[] winIds;
    }

    public class SpinLottoBonusResponse
    {
        public MultipliersBonusInfo multipliersBonusInfo;
        public double bonusValue;
        public int superBallIndex;
        public double multipliedBonusValue;
        public double trsBonusValue;

        public class MultipliersBonusInfo
        {
            public List<double> multipliers;
            public int selectedIndex;
            public List<int> selectedIndexes;
        }
    }
}
