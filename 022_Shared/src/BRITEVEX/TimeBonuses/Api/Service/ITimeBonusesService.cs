/*
 * Declares the asynchronous time bonus API in model types: overall info, star dice info, settings
 * per BonusTypeId and bonus processing. Settings and processing results come back as base types,
 * and omitting configurationId passes -1.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Info;

namespace BRITEVEX.TimeBonuses.API.Service
{
    public interface ITimeBonusesService
    {
        Task<TimeBonusesInfoModel> GetInfo();

        Task<StarDiceInfoModel> GetStarDiceInfo();

        Task<TimeBonusSettingsModelBase> GetSettings(BonusTypeId bonusTypeId, int configurationId = -1);

        Task<TimeBonusesProcessActionModelBase> ProcessBonus(BonusTypeId bonusTypeId);
    }
}
