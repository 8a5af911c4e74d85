/*
 * Builds a reel stop that lands the reel's entities one line at a time, from the bottom line up.
 * Each step waits _entityStopDelay and then stops the entity on that line with the icon at the
 * same index of _reelIcons. The constructor rejects an empty icon list. Because each line reads
 * _reelIcons[lineIndex], the list needs at least _lineCount entries.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders.FreeFall
{
    /// <summary>
    /// Builder of reel's stop action for FreeFall game
    /// </summary>
    
    public class FreeFallStopReelIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly ReelEngine _reelEngine;
        private readonly int _reelNumber;
        private readonly IReadOnlyList<int> _reelIcons;
        private readonly int _entityStopDelay;
        private readonly int _lineCount;
        
        public FreeFallStopReelIntervalActionBuilder(ReelEngine reelEngine, int reelNumber, IReadOnlyList<int> reelIcons, int entityStopDelay, int lineCount)
        {
            if (reelIcons.Count == 0)
            {
                throw new InvalidOperationException("Reel Icons array can't be empty.");
            }

            _reelEngine = reelEngine;
            _reelNumber = reelNumber;
	        _reelIcons = reelIcons;
	        _entityStopDelay = entityStopDelay;
	        _lineCount = lineCount;
        }
        
        public AbstractIntervalAction BuildAnimation()
        {
            var seriesBuilder = SeriesActionBuilder.CreateActionBuilder();

            for (int line = _lineCount - 1; line >= 0; line--)
            {
                // A per-iteration copy is needed because the lambda runs later and would otherwise
                // see the shared loop variable after it reached -1.
                int lineIndex = line;
                seriesBuilder.Add(new DelayAction(_entityStopDelay));
                // The icon list is read when the action runs, not at build time, so the list's
                // contents at that moment decide what lands.
                seriesBuilder.Add(new FuncIntervalAction(() => _reelEngine.StopEntity(_reelNumber, lineIndex, _reelIcons[lineIndex]), true));
            }

            return seriesBuilder.Build();
        }
    }
}
