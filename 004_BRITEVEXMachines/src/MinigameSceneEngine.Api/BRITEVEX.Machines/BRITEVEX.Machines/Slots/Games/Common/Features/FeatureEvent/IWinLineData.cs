/*
 * Returns the win lines of the current and the previous result as read-only lists.
 */
using System.Collections.Generic;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public interface IWinLineData
    {
        IReadOnlyList<Line> GetCurrentWinLines();

        IReadOnlyList<Line> GetPreviousWinLines();
    }
}
