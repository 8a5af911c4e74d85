/*
 * Contract for mapping a time bonuses response into a TimeBonusesInfoModel.
 */
using BRITEVEX.Bonuses.API.Models.TimeBonuses;

namespace BRITEVEX.Shared.UserBonuses.TimeBonuses.Model
{
    public interface ITimeBonusesModelBuilder
    {
        TimeBonusesInfoModel BuildTimeBonusesInfoModel(TimeBonusesInfoResponse dto);
    }
}
