/*
 * Builder contract that produces a LottoBonusModel either from special-bonus and lotto-bonus info
 * or from time-bonuses info, with a feature-enabled flag passed to each.
 */
using BRITEVEX.Bonuses.API.Models.SpecialBonus;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Info;

namespace BRITEVEX.Shared.Common.Model
{
    public interface ILottoBonusModelBuilder
    {
        LottoBonusModel Build(
            bool isFeatureLottoBonusEnabled,
            SpecialBonusInfo specialBonusInfo,
            LottoBonusInfoModel lottoBonusInfoModel);

        LottoBonusModel BuildWithTimeBonusesData(
            bool isFeatureLottoBonusEnabled,
            TimeBonusesInfoModel timeBonusesInfoModel);
    }
}
