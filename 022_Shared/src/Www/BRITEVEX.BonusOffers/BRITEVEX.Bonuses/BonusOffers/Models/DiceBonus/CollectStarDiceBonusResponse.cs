/*
 * The response to collecting a dice bonus: the bonus value and the resulting balance.
 */
namespace BRITEVEX.Bonuses.API.Models.DiceBonus {
    public class CollectStarDiceBonusResponse {

        public double bonusValue;

        public double balance;
    }
}
