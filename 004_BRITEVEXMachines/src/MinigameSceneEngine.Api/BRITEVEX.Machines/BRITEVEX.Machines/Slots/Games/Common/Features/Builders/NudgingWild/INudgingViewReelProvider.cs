/*
 * Returns view reels for nudging as mutable nested integer lists, taken from a response feature
 * context.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.NudgingWild
{
    public interface INudgingViewReelProvider
    {
        List<List<int>> GetViewReels(IResponseFeatureContext featureContext);
    }
}
