/*
 * Sorts symbols largest first: by area (height times width) descending, and when areas are equal,
 * by width descending.
 */
using System.Collections.Generic;

using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
    internal class SymbolComparer : IComparer<Symbol>
    {
        public int Compare(Symbol s1, Symbol s2)
        {
            int size1 = Size(s1);
            int size2 = Size(s2);
            if (size1 > size2)
            {
                return -1;
            }
            if (size1 < size2)
            {
                return 1;
            }
            // Example: a 2x1 and a 1x2 symbol both have area 2, so the one that is 2 wide sorts
            // first.
            if (s1.Width > s2.Width)
            {
                return -1;
            }
            if (s1.Width < s2.Width)
            {
                return 1;
            }
            return 0;
        }

        private int Size(Symbol symbol)
        {
            return symbol.Height * symbol.Width;
        }
    }
}
