/*
 * Produces the wait for one reel to stop by delegating to Spin.WaitForStopReel from ActionPlans,
 * which is imported statically. Each build calls it again, so every build gets its own wait
 * action.
 */
using Evtero.Actions.Interval;
using ReelsEngine;
using static ReelsEngine.BaseGame.ActionPlans;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of waiting for reel's stop action.
    /// </summary>
    public class WaitReelStoppedIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly ReelEngine _reelEngine;
        private readonly int _reelNumber;

        public WaitReelStoppedIntervalActionBuilder(ReelEngine reelEngine, int reelNumber)
        {
            _reelEngine = reelEngine;
            _reelNumber = reelNumber;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            return Spin.WaitForStopReel(_reelEngine, _reelNumber);
        }
    }
}
