/*
 * Produces an action that starts a whole reel at _reelSpeed, reaching it over
 * _accelerationDuration. It passes false as the FuncIntervalAction flag, while the other reel
 * builders here pass true. Unlike FreeFallStartReelActionBuilder, it starts the reel in one call
 * rather than line by line.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of start reel's action.
    /// </summary>
    public class StartReelActionBuilder : IIntervalActionBuilder
    {
        private readonly ReelEngine _reelEngine;
        private readonly int _reelNumber;
        private readonly Evtero.Vector2D _reelSpeed;
	    private readonly int _accelerationDuration;

        public StartReelActionBuilder(ReelEngine reelEngine, int reelNumber, Evtero.Vector2D reelSpeed, int accelerationDuration)
        {
            _reelEngine = reelEngine;
            _reelNumber = reelNumber;
            _reelSpeed = reelSpeed;
            _accelerationDuration = accelerationDuration;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            return new FuncIntervalAction(() => _reelEngine.Start(_reelNumber, _reelSpeed, _accelerationDuration), false);
        }
    }
}
