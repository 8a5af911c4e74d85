/*
 * Builds an action that, when run, first sets the visible icon of one icon reel and then starts it
 * at the stored speed, so the icon is set before the reel starts.
 * IconReelsActionSourceComponent.StartReelFunc creates it, taking the icon id from the reel's
 * start icons.
 */
using Evtero.Actions;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels
{
    public class StartIconReelActionBuilder : IIntervalActionBuilder
    {
		private readonly IIconReelControl _reelControl;
        private readonly int _reelIndex;
        private readonly int _lineIndex;
		private readonly int _iconId;
        private readonly float _speed;

        public StartIconReelActionBuilder(IIconReelControl reelControl, int reelIndex, int lineIndex, int iconId, float speed)
		{
            _reelControl = reelControl;
			_reelIndex = reelIndex;
            _lineIndex = lineIndex;
			_iconId = iconId;
			_speed = speed;
		}

		public AbstractIntervalAction BuildAnimation()
		{
			return new FuncIntervalAction(() =>
			{
				_reelControl.SetVisibleIcon(_reelIndex, _lineIndex, _iconId);
				_reelControl.StartIconReel(_reelIndex, _lineIndex, _speed);
			}, true);
		}
    }
}
