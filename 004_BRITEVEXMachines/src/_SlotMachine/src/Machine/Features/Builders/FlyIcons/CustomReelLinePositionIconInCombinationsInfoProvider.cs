/*
 * Finds where the requested icons sit among the current spin's combinations. The ids are resolved
 * to icon objects from the response, and those icons are matched against every combination that
 * GetAll returns.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.FlyIcons
{
    public class CustomReelLinePositionIconInCombinationsInfoProvider : IReelLineIconInfoProvider
    {
        public IReadOnlyList<ReelLinePositionIconInfo> GetReelLinePositionIconInfos(int[] iconIds, IResponseFeatureContext featureContext)
        {
            var flyIcons = featureContext.CurrentResponse.Icons.ByIconIds(iconIds);

            // ToList runs the query once, so the caller gets a fixed list rather than a lazy query
            // over the response.
            return featureContext.CurrentResponse.Combination.GetAll().GetIconsByIcons(flyIcons.ToArray()).ToList();
        }
    }
}
