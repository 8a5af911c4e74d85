/*
 * Gift bonus info that adds an asset id and a recovery flag.
 */
namespace BRITEVEX.Bonuses.API.Models.GeneralBonus {

    public class GeneralGiftBonusInfo : BonusInfoBase {

        public string assetId;

        public bool recovery;

    }

}
