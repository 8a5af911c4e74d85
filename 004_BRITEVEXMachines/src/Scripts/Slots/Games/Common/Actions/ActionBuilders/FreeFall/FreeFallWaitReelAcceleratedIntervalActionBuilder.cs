/*
 * Produces a wait that ends once every line entity of one reel has accelerated. BuildAnimation
 * resolves the ReelIndex component, creates the WaitAction and subscribes to EntityAccelerated.
 * Each matching event decrements _lineCount. When it reaches zero, the wait is released and the
 * handler unsubscribes. With lineCount 3, the third acceleration on this reel releases the wait.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Components;
using Index = Evtero.Entities.Index;
using WaitAction = ReelsEngine.BaseGame.WaitAction;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders.FreeFall
{
    /// <summary>
    /// Builder of waiting for reel's Acceleration action for FreeFall game
    /// </summary>
    internal class FreeFallWaitReelAcceleratedIntervalActionBuilder : IIntervalActionBuilder
    {
		private readonly ReelEngine _reelEngine;
		private readonly int _reelNumber;
		private int _lineCount;
		
		private Index _reelIndex;
		private WaitAction _wait;
		
		public FreeFallWaitReelAcceleratedIntervalActionBuilder(ReelEngine reelEngine, int reelNumber, int lineCount)
		{
			_reelEngine = reelEngine;
			_reelNumber = reelNumber;
			_lineCount = lineCount;
		}

	    public AbstractIntervalAction BuildAnimation()
	    {
		    _reelIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
		    _wait = new WaitAction();
            _reelEngine.EntityAccelerated += OnEntityAccelerated;
            return _wait;
        }

        private void OnEntityAccelerated(Entity entity)
        {
            if (entity.Get<int>(_reelIndex) == _reelNumber)
            {
                // The count is consumed in place and never restored. If it starts at 0, the first
                // event takes it to -1 and the equality check never passes.
                _lineCount--;
                if (_lineCount == 0)
                {
                    _wait.Skip = true;
                    _reelEngine.EntityAccelerated -= OnEntityAccelerated;
                }
            }
        }
    }
}
