/*
 * Produces an action that stops a whole reel on the given icons in one call, with the flag set to
 * true. The constructor rejects an empty icon list. The list is kept by reference and read when
 * the action runs, so changes made to it between build and run affect where the reel stops.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of reel's stop action.
    /// </summary>
    public class StopReelIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly ReelEngine _reelEngine;
	    private readonly int _reelNumber;
        private readonly IReadOnlyList<int> _reelIcons;

        public StopReelIntervalActionBuilder(ReelEngine reelEngine, int reelNumber, IReadOnlyList<int> reelIcons)
        {
            if (reelIcons.Count == 0)
            {
                throw new InvalidOperationException("Reel Icons array can't be empty.");
            }

            _reelEngine = reelEngine;
            _reelNumber = reelNumber;
            _reelIcons = reelIcons;
        }
        
        public AbstractIntervalAction BuildAnimation()
        {
            return new FuncIntervalAction(() => _reelEngine.Stop(_reelNumber, _reelIcons), true);
        }
    }
}
