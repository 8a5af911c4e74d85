/*
 * Camelot constant and static state shared between components, plus a helper that divides a total
 * by its multiplier.
 */
namespace BRITEVEX.Machines.Slots.Games.Game42
{
    public static class CamelotUtils
    {
        public const int FreeSpinsCount = 7;

        public static bool IsRegularFreespins;
        public static double BonusAmountOnLastFreeSpin;

        public static double ToFreeSpinAmount(this double totalAmount, float multiplier)
        {
            // A zero or negative multiplier divides by 1, so 300 with multiplier 0 stays 300.
            return totalAmount / (multiplier > 0 ? multiplier : 1);
        }
    }
}
