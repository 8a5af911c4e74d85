/*
 * Bonus info that adds one completion id string to BonusInfoBase.
 */
namespace BRITEVEX.Bonuses.API.Models.Go4It {

    public class Go4ItBonusInfo : BonusInfoBase {

        public string completionId;

    }

}
