/*
 * Provides LINQ filters over combination infos, all deferred until enumerated. Each filter keeps
 * the combinations that match on id, icons, icon count, line or game field. The two GetIcons
 * methods instead gather the matching icons themselves, with duplicates removed.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Networking.Infos
{
    public static class CombinationInfosExtension
    {
        /// <summary>
        /// Passing no ids yields an empty sequence, because Contains never matches.
        /// </summary>
        public static IEnumerable<CombinationInfo> ByCombinationIds(this IEnumerable<CombinationInfo> combinations,
            params int[] combinationIds)
        {
            return combinations.Where(c => combinationIds.Contains(c.Id));
        }

        /// <summary>
        /// A combination is kept if at least one of its icons matches, not all of them.
        /// </summary>
        public static IEnumerable<CombinationInfo> ByIconIds(this IEnumerable<CombinationInfo> combinations, params int[] iconIds)
        {
            return combinations.Where(p => p.Icons.ByIconIds(iconIds).Any());
        }

        public static IEnumerable<CombinationInfo> ByIconLocations(this IEnumerable<CombinationInfo> combinations, params IIconLocation[] icon)
        {
            return combinations.Where(p => p.Icons.ByIcon(icon).Any());
        }

        /// <summary>
        /// Matches the icon count exactly; there is no minimum or range.
        /// </summary>
        public static IEnumerable<CombinationInfo> ByIconsCount(this IEnumerable<CombinationInfo> combinations, int iconsCount)
        {
            return combinations.Where(p => p.Icons.Count == iconsCount);
        }

        /// <summary>
        /// Distinct drops icons shared by several combinations, using ReelLinePositionIconInfo's
        /// equality.
        /// </summary>
        public static IEnumerable<ReelLinePositionIconInfo> GetIconsByIconIds(this IEnumerable<CombinationInfo> combinations,
            params int[] iconIds)
        {
            return combinations.Select(p => p.Icons.ByIconIds(iconIds)).SelectMany(p => p).Distinct();
        }

        public static IEnumerable<ReelLinePositionIconInfo> GetIconsByIcons(this IEnumerable<CombinationInfo> combinations,
            params IIconLocation[] icons)
        {
            return combinations.Select(p => p.Icons.ByIcon(icons)).SelectMany(p => p).Distinct();
        }

        /// <summary>
        /// A LineId of 0 marks a combination that is not on a line, so only non-zero ids are kept.
        /// </summary>
        public static IEnumerable<CombinationInfo> GetWinLines(this IEnumerable<CombinationInfo> combinations)
        {
            return combinations.Where(c => c.LineId != 0);
        }

        /// <summary>
        /// A combination qualifies when any of its icons lies in one of the given game fields.
        /// </summary>
        public static IEnumerable<CombinationInfo> ByGameFields(this IEnumerable<CombinationInfo> combinations, params int[] gameFieldIndexes)
        {
            return combinations.Where(p => p.Icons.ByGameFields(gameFieldIndexes).Any());
        }
    }
}
