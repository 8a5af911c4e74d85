/*
 * Produces a parallel set of highlight stops, one per reel. The single-reel constructor forwards
 * its reel as a one-element array to the array constructor. That constructor rejects an empty
 * array and creates one parameters object per reel, with position -1, the given icon index
 * (default -1) and 0. For reels {0, 2}, a build yields two stop actions that run side by side in a
 * ParallelInterval.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of reel highlight stop action.
    /// </summary>
    public class StopReelHighlightIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly IReelAnimationActivator _reelAnimationActivator;
        private readonly List<ReelActivatorParameters> _reelActivatorParameters;

        public StopReelHighlightIntervalActionBuilder(IReelAnimationActivator reelAnimationActivator, int reelNumber,
            int iconIndex = -1)
            : this(reelAnimationActivator, new[] {reelNumber}, iconIndex)
        {
        }

        public StopReelHighlightIntervalActionBuilder(IReelAnimationActivator reelAnimationActivator, int[] reelNumbers,
            int iconIndex = -1)
        {
            if (reelNumbers.Length == 0)
            {
                throw new InvalidOperationException("Reel Numbers array can't be empty.");
            }

            _reelAnimationActivator = reelAnimationActivator;
            _reelActivatorParameters = new List<ReelActivatorParameters>(reelNumbers.Length);

            foreach (int reelNumber in reelNumbers)
            {
                _reelActivatorParameters.Add(new ReelActivatorParameters(reelNumber, -1, iconIndex, 0));
            }
        }

        public AbstractIntervalAction BuildAnimation()
        {
            var stopActions = new List<AbstractIntervalAction>();

            // A foreach variable is fresh on each iteration in C#, so each lambda keeps its own
            // parameters object.
            foreach (var reelActivatorParameter in _reelActivatorParameters)
            {
                stopActions.Add(new FuncIntervalAction(() => _reelAnimationActivator.Stop(reelActivatorParameter), true));
            }

            return new ParallelInterval(stopActions);
        }
    }
}
