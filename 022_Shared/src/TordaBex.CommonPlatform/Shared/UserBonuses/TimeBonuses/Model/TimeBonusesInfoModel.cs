/*
 * Groups the current, special and lotto bonus models produced for one time bonuses request, each
 * held in a readonly field.
 */
using BRITEVEX.Bonuses.API.Models.TimeBonuses;

namespace BRITEVEX.Shared.UserBonuses.TimeBonuses.Model
{
    public class TimeBonusesInfoModel
    {
        public readonly CurrentBonusInfoModel CurrentBonus;
        public readonly SpecialBonusInfoModel SpecialBonus;
        public readonly LottoBonusInfoModel LottoBonus;

        public TimeBonusesInfoModel(CurrentBonusInfoModel currentBonus, 
            SpecialBonusInfoModel specialBonus, 
            LottoBonusInfoModel lottoBonus)
        {
            CurrentBonus = currentBonus;
            SpecialBonus = specialBonus;
            LottoBonus = lottoBonus;
        }

        /// <summary>
        /// WithError and Empty hold the same three Empty parts but are separate instances. Only a
        /// reference check tells a failed request from an empty result.
        /// </summary>
        public static readonly TimeBonusesInfoModel WithError = 
            new TimeBonusesInfoModel(
                CurrentBonusInfoModel.Empty,
                SpecialBonusInfoModel.Empty,
                LottoBonusInfoModel.Empty);

        public static readonly TimeBonusesInfoModel Empty =
            new TimeBonusesInfoModel(
                CurrentBonusInfoModel.Empty,
                SpecialBonusInfoModel.Empty,
                LottoBonusInfoModel.Empty);
    }
}
