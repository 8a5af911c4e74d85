/*
 * Shared queries on a spin response for the expanding-wild feature. They are used by the data
 * builder and by both icon replacers.
 */
using System.Linq;
using System.Collections.Generic;

using BRITEVEX.GameNRE.Model;
using Linq.Extras;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild
{
    public static class ExpandingWildUtil
    {
        /// <summary>
        /// Returns the change-icon entries of ICON_REPLACEMENT triggers whose target icon is the
        /// expanded wild. The result is empty when there are none.
        /// </summary>
        public static List<NreUpgradeWinInfo> GetExpandedInfos(SpinResponseEx spinResponse,
            int expandedWild)
        {
            return spinResponse
                .FeaturesTrigger
                .ByTriggerType("ICON_REPLACEMENT")
                .GetChangeIconValues()
                .Where(i => expandedWild == i.toIcon)
                .ToList();
        }

        /// <summary>
        /// Reports whether any winning line passes through one of the replaced positions.
        /// </summary>
        public static bool WinLinesContainsExpandingWildIcons(SpinResponseEx spinResponse,
            List<NreUpgradeWinInfo> replacingWildInfos,
            bool combinations = true)
        {
            var replacingPosition = replacingWildInfos.Select(m => m.position);

            // In combination mode, the positions are turned into icon locations and matched
            // against the win lines of all combinations.
            if (combinations)
            {
                IIconLocation[] replacedLocations = spinResponse
                    .Icons
                    .ByPositions(replacingPosition.ToArray())
                    .ToArray();

                return spinResponse
                    .Combination.GetAll()
                    .GetWinLines()
                    .ByIconLocations(replacedLocations)
                    .Any();
            }

            // Otherwise, the indexes of every plain win line are flattened and checked for any
            // replaced position.
            return spinResponse.WinLines
                .SelectMany(l => l.IconsIndexes)
                .Distinct()
                .ToList()
                .Any(z => replacingPosition.Contains(z));
        }
    }
}
