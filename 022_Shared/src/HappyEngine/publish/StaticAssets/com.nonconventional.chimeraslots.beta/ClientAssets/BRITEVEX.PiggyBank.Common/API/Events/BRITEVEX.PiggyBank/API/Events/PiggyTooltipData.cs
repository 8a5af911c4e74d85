/*
 * Immutable event payload that pairs an amount with a cost for a piggy tooltip.
 */
namespace BRITEVEX.PiggyBank.API.Events
{
    public class PiggyTooltipData
    {
        public readonly double Amount;
        public readonly double Cost;

        public PiggyTooltipData(double amount, double cost)
        {
            Amount = amount;
            Cost = cost;
        }
    }
}
