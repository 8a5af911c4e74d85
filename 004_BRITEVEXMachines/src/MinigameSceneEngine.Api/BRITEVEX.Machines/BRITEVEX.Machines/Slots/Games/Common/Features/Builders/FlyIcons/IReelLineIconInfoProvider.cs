/*
 * For the given icon ids, returns read-only position infos on reels and lines, taking its data
 * from a response feature context.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.FlyIcons
{
    public interface IReelLineIconInfoProvider
    {
        IReadOnlyList<ReelLinePositionIconInfo> GetReelLinePositionIconInfos(int[] iconIds, IResponseFeatureContext featureContext);
    }
}
