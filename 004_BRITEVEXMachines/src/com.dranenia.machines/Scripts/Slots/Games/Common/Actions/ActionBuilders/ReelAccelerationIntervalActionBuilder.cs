/*
 * Produces a one-step action that asks the reel engine to change one reel's velocity to _reelSpeed
 * over _accelerateTime, with the flag set to true. The action does not wait for any reel event.
 * Waiting is done by separate builders such as WaitReelAcceleratedIntervalActionBuilder.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
	/// <summary>
	/// Builder of reel's acceleration action (speed up).
	/// </summary>
	public class ReelAccelerationIntervalActionBuilder : IIntervalActionBuilder
	{
		private readonly ReelEngine _reelEngine;
		private readonly int _reelNumber;
		private readonly Evtero.Vector2D _reelSpeed;
		private readonly int _accelerateTime;

		public ReelAccelerationIntervalActionBuilder(ReelEngine reelEngine, int reelNumber, Evtero.Vector2D reelSpeed, int accelerateTime)
		{
			_reelEngine = reelEngine;
			_reelNumber = reelNumber;
			_reelSpeed = reelSpeed;
			_accelerateTime = accelerateTime;
		}

		public AbstractIntervalAction BuildAnimation()
		{
			return new FuncIntervalAction(() => _reelEngine.ChangeVelocity(_reelNumber, _reelSpeed, _accelerateTime), true);
		}
	}
}
