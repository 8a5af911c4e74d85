/*
 * Produces a wait that ends after all line entities of one reel have stopped. BuildAnimation
 * resolves the ReelIndex component, creates the WaitAction and subscribes to EntityStoped. The
 * handler counts down _lineCount on each stop from this reel. At zero it sets Skip on the wait and
 * unsubscribes. For example, with three lines the wait lasts until the third entity of this reel
 * reports stopped.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Components;
using WaitAction = ReelsEngine.BaseGame.WaitAction;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders.FreeFall
{
    /// <summary>
    /// Builder of waiting for reel's stop action for FreeFall game
    /// </summary>
    public class FreeFallWaitReelStoppedIntervalActionBuilder : IIntervalActionBuilder
    {
		private readonly ReelEngine _reelEngine;
		private readonly int _reelNumber;
		private int _lineCount;

		private Evtero.Entities.Index _reelIndex;
		private WaitAction _wait;

	    public FreeFallWaitReelStoppedIntervalActionBuilder(ReelEngine reelEngine, int reelNumber, int lineCount)
	    {
		    _reelEngine = reelEngine;
		    _reelNumber = reelNumber;
		    _lineCount = lineCount;
	    }
	    
	    public AbstractIntervalAction BuildAnimation()
	    {
		    _reelIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
		    _wait = new WaitAction();
            _reelEngine.EntityStoped += OnEntityStoped;
            return _wait;
        }

        private void OnEntityStoped(Entity entity)
        {
            if (entity.Get<int>(_reelIndex) == _reelNumber)
            {
                // _lineCount is changed in place and not reset, and a starting value of 0 goes to
                // -1, so the zero test is never met.
                _lineCount--;
                if (_lineCount == 0)
                {
                    _wait.Skip = true;
                    _reelEngine.EntityStoped -= OnEntityStoped;
                }
            }
        }
    }
}
