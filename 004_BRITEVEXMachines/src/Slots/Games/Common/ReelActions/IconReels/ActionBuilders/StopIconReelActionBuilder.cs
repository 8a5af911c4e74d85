/*
 * Builds an action that, when run, asks the icon reel control to stop one icon reel on the stored
 * icon id. It only sends the stop request and does not wait for the reel to reach Idle;
 * WaitIconReelStoppedIntervalActionBuilder does that.
 */
using Evtero.Actions;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels.ActionBuilders
{
    public class StopIconReelActionBuilder : IIntervalActionBuilder
    {
		private readonly IIconReelControl _reelControl;
        private readonly int _reelIndex;
        private readonly int _lineIndex;
		private readonly int _iconId;

		public StopIconReelActionBuilder(IIconReelControl reelControl, int reelIndex, int lineIndex, int iconId)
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
				_reelControl.StopIconReel(_reelIndex, _lineIndex, _iconId);
			}, true);
		}
    }
}
