/*
 * Treats two coloring lines as equal when both their colors and their lines are equal, which lets
 * Union drop repeated frames.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination.Utils
{
    using System.Collections.Generic;
    using ReelsEngine.Lines;

    public class ColoringLineComparer : IEqualityComparer<ColoringLine>
    {
        public bool Equals(ColoringLine x, ColoringLine y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
            {
                return false;
            }
            return x.Color.Equals(y.Color) && x.Line.Equals(y.Line);
        }

        public int GetHashCode(ColoringLine product)
        {
            // XOR of the two hashes gives equal lines equal hashes, as Equals requires.
            return product.Color.GetHashCode() ^ product.Line.GetHashCode();
        }
    }
}
