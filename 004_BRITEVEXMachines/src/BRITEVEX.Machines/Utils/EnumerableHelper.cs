/*
 * Builds a materialized read-only list by calling a factory once per index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Utils
{
    static class EnumerableHelper
    {
        public static IReadOnlyList<TO> CreateListOf<TO>(Func<int, TO> creationFunc, int count)
        {
            return CreateListOf(creationFunc, 0, count);
        }

        public static IReadOnlyList<TO> CreateListOf<TO>(Func<int, TO> creationFunc, int startIndex, int count)
        {
            // Indices run from startIndex for count values, so (2, 3) calls the factory with 2, 3,
            // 4; a negative count throws ArgumentOutOfRangeException.
            return Enumerable.Range(startIndex, count).Select(creationFunc).ToList();
        }
    }
}
