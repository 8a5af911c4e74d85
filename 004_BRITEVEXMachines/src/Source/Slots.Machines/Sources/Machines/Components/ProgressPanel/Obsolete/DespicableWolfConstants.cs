/*
 * Fixed icon ids, feature ids, a delay and a line count for this game, plus grouped id sets for
 * big and sticky icons and a pair of ids bounding regular icons.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel.Obsolete
{
    static class DespicableWolfConstants
    {
        public const int ProgressiveId = 0;
        public const int WolfScatterId = 1;

        public const int ProgressiveIconId = 16;

        public const int WildToWolfId = 20;
        public const int WolfToWildId = 21;
        public const int HybridWolfToWildId = 22;

        public const int FakeHybridWolfId1 = 23;
        public const int FakeHybridWolfId2 = 24;

        public const int HybridWolfId = 15;
        public const int StickyWildId = 14;
        public const int GrandmaWolfId = 13;

        public const int FirstEmptyIconId = 17;
        public const int FirstEmptyIconReplaceId = 11;
        public const int SecondEmptyIconId = 18;
        public const int SecondEmptyIconReplaceId = 12;

        /// <summary>
        /// StickyIconIds pairs this id with HybridWolfId.
        /// </summary>
        public const int StickyWildFakeId = 114;

        public const int EmptyProgressiveIconId = 19;

        public const int AfterStopDelay = 150;

        public const int RealLineCount = 80;

        /// <summary>
        /// Mixes named ids with the literal 2, which has no constant of its own here.
        /// </summary>
        public static readonly int[] BigIconIds =
        {
            WolfScatterId, 2, GrandmaWolfId, WildToWolfId,
            WolfToWildId, HybridWolfToWildId, FakeHybridWolfId1, FakeHybridWolfId2
        };

        public static readonly int[] StickyIconIds =
        {
            StickyWildFakeId, HybridWolfId
        };

        /// <summary>
        /// Holds the two ids 3 and 13 as Item1 and Item2.
        /// </summary>
        public static readonly Tuple<int, int> RegularIconsBorders = new Tuple<int, int>(3, 13);
    }
} 
