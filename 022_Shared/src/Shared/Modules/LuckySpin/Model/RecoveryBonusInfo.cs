/*
 * Original transaction amount and cost with a list of multipliers.
 */
namespace BRITEVEX.Shared.API.Model.LuckySpin
{
    public class RecoveryBonusInfo
    {
        public double origTransactionAmount;
        public double origTransactionCost;
        public double[] multipliers;
    }
}
