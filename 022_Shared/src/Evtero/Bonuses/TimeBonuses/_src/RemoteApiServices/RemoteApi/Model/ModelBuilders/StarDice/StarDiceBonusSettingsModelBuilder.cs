/*
 * Builds a StarDiceBonusSettingsModel from the dice faces and their highest multiplier. It returns
 * Empty for a DTO of another type or for dice that are missing or have no faces.
 */
using System.Linq;
using Evtero.Ext;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Settings;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Settings;

namespace BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders.StarDiceBonus
{
    public class StarDiceBonusSettingsModelBuilder : ISettingsModelBuilder
    {
        public bool CanBuild(BonusTypeId bonusTypeId)
        {
            return bonusTypeId == BonusTypeId.StarDice;
        }

        public TimeBonusSettingsModelBase Build(object dto)
        {
            if (!(dto is StarDiceBonusSettingsDto starDiceBonusSettingsDto))
            {
                return StarDiceBonusSettingsModel.Empty;
            }

            if (starDiceBonusSettingsDto.dice == null || starDiceBonusSettingsDto.dice.diceFaces.IsNullOrEmpty())
            {
                return StarDiceBonusSettingsModel.Empty;
            }

            // Max cannot throw here because the check above rejects a null or empty face list. For
            // example, faces with multipliers 1, 2 and 5 give 5.
            return new StarDiceBonusSettingsModel(starDiceBonusSettingsDto.dice.diceFaces,
                starDiceBonusSettingsDto.dice.diceFaces.Max(x => x.Multiplier));
        }
    }
}
