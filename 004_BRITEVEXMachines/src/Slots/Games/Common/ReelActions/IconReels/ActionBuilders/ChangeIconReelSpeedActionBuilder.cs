/*
 * Builds an action that, when run, tells the icon reel control to change the speed of one icon
 * reel, found by reel and line index, to the stored speed. The values are captured at
 * construction, and the call is made only when the action runs, not in BuildAnimation.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using Evtero.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels.ActionBuilders
{
    public class ChangeIconReelSpeedActionBuilder : IIntervalActionBuilder
    {
		private readonly IIconReelControl _reelControl;
        private readonly int _reelIndex;
        private readonly int _lineIndex;
		private readonly float _speed;

        public ChangeIconReelSpeedActionBuilder(IIconReelControl reelControl, int reelIndex, int lineIndex, float speed)
		{
            _reelControl = reelControl;
			_reelIndex = reelIndex;
            _lineIndex = lineIndex;
			_speed = speed;
		}

		public AbstractIntervalAction BuildAnimation()
		{
			return new FuncIntervalAction(() =>
			{
				_reelControl.ChangeIconReelSpeed(_reelIndex, _lineIndex, _speed);
			}, true);
		}
    }
}
