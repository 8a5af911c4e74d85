/*
 * Produces an action that, when run, hands the stored action to the player's temporary channel.
 * Unlike PlayInChannelAction, nothing is registered with the player at construction; the player is
 * only touched when the built action executes. doOnActionEnd is passed to FuncIntervalAction
 * unchanged.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationPlayer.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer
{
    public class PlayInTemporaryChannelAction : BaseAction
    {
        private readonly AbstractIntervalAction _action;
        private readonly IChannelControllable _animationPlayer;
        private readonly  bool _doOnActionEnd;

        public PlayInTemporaryChannelAction(AbstractIntervalAction action, IChannelControllable animationPlayer,
            bool doOnActionEnd = true)
        {
            _action = action;
            _animationPlayer = animationPlayer;
            _doOnActionEnd = doOnActionEnd;
        }

        protected override AbstractIntervalAction Build()
        {
            return new Evtero.Actions.Interval.FuncIntervalAction(() =>
            {
                _animationPlayer.PlayInTemporaryChannel(_action);
            }, _doOnActionEnd);
        }
    }
}
