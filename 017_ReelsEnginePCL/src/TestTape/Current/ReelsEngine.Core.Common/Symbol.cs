/*
 * Describes a reel symbol by index and size in cells, with a combined numeric key. It also
 * provides a comparer that orders larger symbols first.
 */
using System;
using System.Collections.Generic;

namespace ReelsEngine
{
    public class Symbol
    {
        public int Index { get; private set; }        
        public int Height { get; private set; }
        public int Width { get; private set; }
        public int ComplexIndex { get; private set; }

        public Symbol(int index, int height, int width)
        {
            // Indices above 99 are rejected because `ComplexIndex` reserves the hundreds place and
            // up for the index.
            if (index > 99)
                throw new NotSupportedException("If you see this, please correct GetComplexIndex method");

            Index = index;
            Height = height;
            Width = width;
            // For example, index 7, height 2 and width 3 give 723.
            ComplexIndex = index * 100 + height * 10 + width;
        }
    }

    class SymbolComparer : IComparer<Symbol>
    {
        /// <summary>
        /// Sorts by area descending, then width descending. A 2×3 symbol comes before a 2×2;
        /// between a 1×4 and a 2×2 of equal area, the width-4 symbol comes first.
        /// </summary>
        public int Compare(Symbol s1, Symbol s2)
        {
            int s1Size = Size(s1);
            int s2Size = Size(s2);

            if (s1Size > s2Size)
                return -1;
            else if (s1Size < s2Size)
                return 1;
            else if (s1.Width > s2.Width)
                return -1;
            else if (s1.Width < s2.Width)
                return 1;
            else
                return 0;
        }

        private int Size(Symbol symbol)
        {
            return symbol.Height * symbol.Width;
        }
    }
}
