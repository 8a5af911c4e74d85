/*
 * Produces an action whose condition is the current IsAcceleratedNow value of the shared
 * acceleration info object. The lambda ignores both of its arguments. Its result therefore depends
 * only on that object's state when the action evaluates it, and subclasses can replace the
 * protected field.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using BRITEVEX.AnimationActions;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    public class WaitReelStartAccelerationIntervalActionBuilder : IIntervalActionBuilder
    {
	    protected ReelStopAnimationInfo.AccelerationInfo ReelAccelerationInfo;

        public WaitReelStartAccelerationIntervalActionBuilder(ReelStopAnimationInfo.AccelerationInfo reelAccelerationInfo)
        {
            ReelAccelerationInfo = reelAccelerationInfo;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            return new ConditionalFuncAction((f, f1) => ReelAccelerationInfo.IsAcceleratedNow);
        }
    }
}
