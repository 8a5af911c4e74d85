using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Utils
{
    // The icon comparers ask a list of icon ids whether it holds an icon: ReelsProbe's test, as an extension.
    public static class SymbolArrayExtensions
    {
        public static bool DoArrayContainsSymbolWithIndex(this int[] symbolsArr, int iconIndex)
        {
            return symbolsArr != null && ReelsProbe.DoArrayContainsSymbolWithIndex(symbolsArr, iconIndex);
        }
    }
}
