/*
 * Wraps the symbol lookup as an int[] extension that returns false for a null array instead of
 * passing it on.
 */
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Utils
{
    public static class SymbolArrayExtensions
    {
        public static bool DoArrayContainsSymbolWithIndex(this int[] symbolsArr, int iconIndex)
        {
            return symbolsArr != null && ReelsProbe.DoArrayContainsSymbolWithIndex(symbolsArr, iconIndex);
        }
    }
}
