/*
 * Immutable data holders for time-bonus information: a lotto-bonus streak, the current bonus, an
 * aggregate of current, special and lotto parts, and a SKU unit paired with its data. Every field
 * is readonly and set once in the constructor. Each class has a static Empty instance that callers
 * share as a default. TimeBonusesInfoModel.Empty is assembled from the Empty instances of its
 * three parts.
 */
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Info;
using BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Info;
using BRITEVEX.UserBonuses.API.Model.Dto;
using SYDENOR.Common.Model;
// ReSharper disable once CheckNamespace

namespace BRITEVEX.TimeBonuses.API.Model.LottoBonus.Info
{
    public class LottoBonusInfoModel
    {
        public readonly int NumberOfConsecutiveDays;
        public readonly int RequiredNumberOfDays;
        public readonly int TimeToNextBonus;

        public LottoBonusInfoModel(int numberOfConsecutiveDays, int requiredNumberOfDays, int timeToNextBonus)
        {
            NumberOfConsecutiveDays = numberOfConsecutiveDays;
            RequiredNumberOfDays = requiredNumberOfDays;
            TimeToNextBonus = timeToNextBonus;
        }
        /// <summary>
        /// Shared all-zero default, so every use of Empty refers to this one object.
        /// </summary>
        public static LottoBonusInfoModel Empty = new LottoBonusInfoModel(0, 0, 0);
    }
}
namespace BRITEVEX.TimeBonuses.API.Model.GetInfo
{
    public class CurrentBonusInfoModel
    {
        public readonly BonusTypeId BonusTypeId;
        public readonly bool IsExtra;
        public readonly bool IsReady;
        public CurrentBonusInfoModel(BonusTypeId bonusTypeId, bool isExtra, bool isReady)
        {
            BonusTypeId = bonusTypeId;
            IsExtra = isExtra;
            IsReady = isReady;
        }

        /// <summary>
        /// Default with an Unknown bonus type that is neither extra nor ready.
        /// </summary>
        public static CurrentBonusInfoModel Empty = new CurrentBonusInfoModel(BonusTypeId.Unknown, false, false);

    }
    public class TimeBonusesInfoModel
    {
        public readonly CurrentBonusInfoModel CurrentBonus;
        public readonly SpecialBonusInfoModel SpecialBonus;
        public readonly LottoBonusInfoModel LottoBonus;

        public TimeBonusesInfoModel(CurrentBonusInfoModel currentBonus, SpecialBonusInfoModel specialBonus, LottoBonusInfoModel lottoBonus)
        {
            CurrentBonus = currentBonus;
            SpecialBonus = specialBonus;
            LottoBonus = lottoBonus;
        }

        public static TimeBonusesInfoModel Empty = new TimeBonusesInfoModel(CurrentBonusInfoModel.Empty, SpecialBonusInfoModel.Empty, LottoBonusInfoModel.Empty);
    }
    public class TimeBonusesSkuUnitModel
    {
        public readonly SkuId SkuId;
        public readonly UserBonusSkuDataDto SkuData;

        public TimeBonusesSkuUnitModel(SkuId skuId, UserBonusSkuDataDto skuData)
        {
            SkuId = skuId;
            SkuData = skuData;
        }

        /// <summary>
        /// SkuData here is a new, non-null dto, so GetCoinsAmount passes its null check and its
        /// result depends only on whether SkuId is zero.
        /// </summary>
        public static TimeBonusesSkuUnitModel Empty = new TimeBonusesSkuUnitModel(SkuId.Unknown, new UserBonusSkuDataDto());
    }
}
