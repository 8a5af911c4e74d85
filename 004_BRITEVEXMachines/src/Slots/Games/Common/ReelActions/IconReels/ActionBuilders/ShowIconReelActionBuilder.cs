/*
 * Builds an action that, when run, sets which icon is visible on one icon reel, found by reel and
 * line index. It only changes the shown icon and does not start or stop the reel, and the call is
 * made only when the action runs.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels.ActionBuilders
{
    public class ShowIconReelActionBuilder : IIntervalActionBuilder
    {
		private readonly IIconReelControl _reelControl;
        private readonly int _reelIndex;
        private readonly int _lineIndex;
		private readonly int _iconId;

		public ShowIconReelActionBuilder(IIconReelControl reelControl, int reelIndex, int lineIndex, int iconId)
		{
            _reelControl = reelControl;
			_reelIndex = reelIndex;
            _lineIndex = lineIndex;
			_iconId = iconId;
        }

		public AbstractIntervalAction BuildAnimation()
		{
			return new FuncIntervalAction(() =>
			{
				_reelControl.SetVisibleIcon(_reelIndex, _lineIndex, _iconId);
			}, true);
		}
    }
}
