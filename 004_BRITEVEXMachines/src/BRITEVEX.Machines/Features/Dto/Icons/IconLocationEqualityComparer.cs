/*
 * Compares any two IIconLocation values by game field, reel and line alone, ignoring the concrete
 * type and any extra data. Instance is the shared copy used by the location filters.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons
{
    public class IconLocationEqualityComparer : IEqualityComparer<IIconLocation>
    {
        public static readonly IconLocationEqualityComparer Instance = new IconLocationEqualityComparer();

        public bool Equals(IIconLocation x, IIconLocation y)
        {
            // Two nulls also compare unequal.
            if (x == null || y == null)
                return false;

            return x.GameFieldIndex == y.GameFieldIndex && x.ReelIndex == y.ReelIndex && x.LineIndex == y.LineIndex;
        }

        public int GetHashCode(IIconLocation obj)
        {
            return obj.GameFieldIndex ^ obj.ReelIndex ^ obj.LineIndex;
        }
    }
}
