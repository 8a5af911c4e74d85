/*
 * Shared icon ids and id sets for Game338. The symbol enumerator reads the empty, bonus, high, low
 * and sticky-map entries from here.
 */
namespace BRITEVEX.Machines.Slots.Games.Game338
{
    using System.Collections.Generic;
    using System.Linq;

    internal static class AliceReturnConstants
    {
        public const int EmptyIconId = 15;

        public const int BonusIconId = 1;

        public const int AliceIconId = 3;

        public const int FreespinBonusIconId = 14;

        public const int MaxRespinsCount = 2;

        /// <summary>
        /// Range(3, 6) yields ids 3 through 8, so AliceIconId falls inside the high set.
        /// </summary>
        public static readonly int[] HighIcons = Enumerable.Range(3, 6).ToArray();

        /// <summary>
        /// Range(9, 5) yields ids 9 through 13, the span the enumerator draws random replacement
        /// icons from.
        /// </summary>
        public static readonly int[] LowIcons = Enumerable.Range(9, 5).ToArray();

        public static readonly int[] WildFreespinIds = { 1, 6 };

        public static readonly Dictionary<int, int> RespinStickyMap = new Dictionary<int, int> { { 2, 17 }, { 3, 18 } };
    }
}
