/*
 * A spin outcome: the winning index, the win and joker multipliers, the base amount and the total
 * amount.
 */
namespace BRITEVEX.Bonuses.API.Models.DiceBonus {
    public class SpinStarDiceBonusResponse {

        public int winIndex;

        public double winMultiplier;

        public double jokerMultiplier;

        public double baseAmount;

        public double totalAmount;
    }
}
