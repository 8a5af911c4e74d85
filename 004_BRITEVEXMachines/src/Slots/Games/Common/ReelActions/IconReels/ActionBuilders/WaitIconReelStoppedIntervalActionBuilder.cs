/*
 * Builds a sequence that waits until one icon reel reports Idle. The first step subscribes a
 * handler to the feedback's state events, and the second is a WaitAction. The handler ends the
 * wait by setting the WaitAction's Skip flag, then removes its own subscription.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels.ActionBuilders
{
    public class WaitIconReelStoppedIntervalActionBuilder : IIntervalActionBuilder
    {
		private readonly IIconReelFeedback _reelFeedback;
        private readonly int _reelIndex;
        private readonly int _lineIndex;

		public WaitIconReelStoppedIntervalActionBuilder(IIconReelFeedback reelFeedback, int reelIndex, int lineIndex)
		{
            _reelFeedback = reelFeedback;
			_reelIndex = reelIndex;
            _lineIndex = lineIndex;
        }

		public AbstractIntervalAction BuildAnimation()
		{
			var wait = new WaitAction();
			return new SequenceInterval(
				GetStopReelAction(wait), 
				wait);
		}

		private AbstractIntervalAction GetStopReelAction(WaitAction waitForStop)
		{
			// Declared as null first so the lambda can refer to itself and remove its own
			// subscription.
			IconReelStateChangedDelegate reelStateObserver = null;
            reelStateObserver = (iconReelIndex, iconReelLine, iconReelState) =>
            {
				// Events for other reels, other lines, or any state other than Idle are ignored,
				// which leaves the handler subscribed and the wait running.
				if((iconReelState == IconReelSlotState.Idle) &&
				   (iconReelIndex == _reelIndex) &&
				   (iconReelLine == _lineIndex))
                {
                    _reelFeedback.OnReelStateChanged -= reelStateObserver;
                    waitForStop.Skip = true;
                }
            };

            return new FuncIntervalAction(() =>
            {
                _reelFeedback.OnReelStateChanged += reelStateObserver;
            }, true);
		}
    }
}
