/*
 * Filters icon sequences by game field, reel, line, position, icon id or location. One overload
 * set works on IIconLocation and another on ReelLinePositionIconInfo, so the concrete element type
 * is kept. Each method is a lazy Where: nothing runs until the result is enumerated, and then the
 * params array is searched with Contains for each element.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons
{
    public static class IconInfosExtensions
    {
        /// <summary>
        /// An empty gameFieldIndexes array matches nothing, so calling ByGameFields() with no
        /// arguments yields an empty sequence.
        /// </summary>
        public static IEnumerable<IIconLocation> ByGameFields(this IEnumerable<IIconLocation> icons, params int[] gameFieldIndexes)
        {
            return icons.Where(i => gameFieldIndexes.Contains(i.GameFieldIndex));
        }

        public static IEnumerable<IIconLocation> ByReels(this IEnumerable<IIconLocation> icons, params int[] reelIndexes)
        {
            return icons.Where(i => reelIndexes.Contains(i.ReelIndex));
        }

        public static IEnumerable<IIconLocation> ByLines(this IEnumerable<IIconLocation> icons, params int[] lineIndexes)
        {
            return icons.Where(i => lineIndexes.Contains(i.LineIndex));
        }

        public static IEnumerable<ReelLinePositionIconInfo> ByPositions(this IEnumerable<ReelLinePositionIconInfo> icons, params int[] positions)
        {
            return icons.Where(i => positions.Contains(i.Position));
        }

        public static IEnumerable<ReelLinePositionIconInfo> ByIconIds(this IEnumerable<ReelLinePositionIconInfo> icons, params int[] iconIds)
        {
            return icons.Where(i => iconIds.Contains(i.IconId));
        }

        /// <summary>
        /// Matches by location only, through IconLocationEqualityComparer. An entry with a
        /// different IconId or Position still passes if its game field, reel and line equal those
        /// of one of the given locations.
        /// </summary>
        public static IEnumerable<ReelLinePositionIconInfo> ByIcon(this IEnumerable<ReelLinePositionIconInfo> icons, params IIconLocation[] icon)
        {
            return icons.Where(i => icon.Contains(i, IconLocationEqualityComparer.Instance));
        }
        
        /// <summary>
        /// For a ReelLinePositionIconInfo sequence, C# overload resolution picks this overload over
        /// the IIconLocation one, so the result stays typed as ReelLinePositionIconInfo.
        /// </summary>
        public static IEnumerable<ReelLinePositionIconInfo> ByReels(this IEnumerable<ReelLinePositionIconInfo> icons, params int[] reelIndexes)
        {
            return icons.Where(i => reelIndexes.Contains(i.ReelIndex));
        }

        public static IEnumerable<ReelLinePositionIconInfo> ByLines(this IEnumerable<ReelLinePositionIconInfo> icons, params int[] lineIndexes)
        {
            return icons.Where(i => lineIndexes.Contains(i.LineIndex));
        }

        public static IEnumerable<ReelLinePositionIconInfo> ByGameFields(this IEnumerable<ReelLinePositionIconInfo> icons, params int[] gameFieldIndexes)
        {
            return icons.Where(i => gameFieldIndexes.Contains(i.GameFieldIndex));
        }
    }
}
