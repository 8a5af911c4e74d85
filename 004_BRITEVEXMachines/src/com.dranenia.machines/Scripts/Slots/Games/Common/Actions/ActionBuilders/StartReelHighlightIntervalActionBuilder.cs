/*
 * Produces an action that starts a highlight on one reel icon. The constructor packs the reel
 * number, icon position and icon index, plus a fixed 0, into one parameters object. Every build
 * passes that same object to the activator's Start.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of reel highlight start action.
    /// </summary>
    public class StartReelHighlightIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly IReelAnimationActivator _reelAnimationActivator;
        private readonly ReelActivatorParameters _reelActivatorParameters;

	    public StartReelHighlightIntervalActionBuilder(IReelAnimationActivator reelAnimationActivator, int reelNumber, int iconPosition, int iconIndex)
        {
            _reelAnimationActivator = reelAnimationActivator;
            _reelActivatorParameters = new ReelActivatorParameters(reelNumber, iconPosition, iconIndex, 0);
        }

        public AbstractIntervalAction BuildAnimation()
        {
            return new FuncIntervalAction(() => _reelAnimationActivator.Start(_reelActivatorParameters), true);
        }
    }
}
