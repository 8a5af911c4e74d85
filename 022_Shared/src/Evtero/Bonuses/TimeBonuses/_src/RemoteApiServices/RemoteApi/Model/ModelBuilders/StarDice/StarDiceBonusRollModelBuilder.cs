/*
 * Maps a star dice roll response to a StarDiceBonusRollModel. The model carries the bonus id, the
 * winning face id and multiplier, and two amounts. It returns Empty for a DTO of another type or
 * when either sku list is null or empty.
 */
using System.Linq;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Roll;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;
using BRITEVEX.TimeBonuses.RemoteApi.Dto;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Roll;

namespace BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders.StarDiceBonus
{
    public class StarDiceBonusRollModelBuilder : IProcessActionModelBuilder
    {
        public bool CanBuild(BonusTypeId bonusTypeId)
        {
            return bonusTypeId == BonusTypeId.StarDice;
        }

        public TimeBonusesProcessActionModelBase Build(object dto)
        {
            if (!(dto is StarDiceBonusRollDto starDiceBonusRollDto))
            {
                return StarDiceBonusRollModel.Empty;
            }

            // Only the first element of each sku list is used. The special bonus amount comes from
            // specialBonusSkuUnits, and the coins amount comes from totalSkuUnits.
            var specialBonusSku = starDiceBonusRollDto.specialBonusSkuUnits?.FirstOrDefault();
            if (specialBonusSku == null)
            {
                return StarDiceBonusRollModel.Empty;
            }

            var coinsSku = starDiceBonusRollDto.totalSkuUnits?.FirstOrDefault();
            if (coinsSku == null)
            {
                return StarDiceBonusRollModel.Empty;
            }
            
            return new StarDiceBonusRollModel(starDiceBonusRollDto.bonusId, starDiceBonusRollDto.winFace.id,
                starDiceBonusRollDto.winFace.multiplier, specialBonusSku.skuData.amount,coinsSku.skuData.amount);
        }
    }
}
