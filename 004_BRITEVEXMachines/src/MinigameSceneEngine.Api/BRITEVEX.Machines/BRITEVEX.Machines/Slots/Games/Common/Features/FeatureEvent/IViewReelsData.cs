/*
 * Gives the view reels of the current and previous result as read-only nested integer lists.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public interface IViewReelsData
    {
        IReadOnlyList<IReadOnlyList<int>> GetCurrentViewReels();

        IReadOnlyList<IReadOnlyList<int>> GetPreviousViewReels();
    }
}
