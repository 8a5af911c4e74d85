/*
 * Produces a wait that ends when the reel engine reports this reel accelerated. The wait and its
 * handler are locals of each build, so separate builds get independent waits. Only the first
 * matching event after the build releases the wait.
 */
using Evtero.Actions.Interval;
using ReelsEngine;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of waiting for reel's accelerate action (speed up).
    /// </summary>
    public class WaitReelAcceleratedIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly ReelEngine _reelEngine;
        private readonly int _reelNumber;

        public WaitReelAcceleratedIntervalActionBuilder(ReelEngine reelEngine, int reelNumber)
        {
            _reelEngine = reelEngine;
            _reelNumber = reelNumber;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            var wait = new WaitAction();
            
            // The handler is first declared as null so the lambda can refer to itself when it
            // unsubscribes.
            System.Action<int> onReelAccelerated = null;
            onReelAccelerated = (reel) =>
            {
                if (reel == _reelNumber)
                {
                    wait.Skip = true;
                    _reelEngine.ReelAccelerated -= onReelAccelerated;
                }
            };
            _reelEngine.ReelAccelerated += onReelAccelerated;
            return wait;
        }
    }
}
