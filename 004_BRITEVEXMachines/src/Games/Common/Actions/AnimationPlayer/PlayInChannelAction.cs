/*
 * Wraps a channel play call as an action. The given action is added to the named channel when this
 * object is constructed, not when it runs. The channel therefore already holds the action before
 * the built action fires PlayChannel.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationPlayer.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer
{
    public class PlayInChannelAction : BaseAction
    {
        private readonly string _channelId;
        private readonly IChannelControllable _animationPlayer;
        private readonly bool _doOnActionEnd;

        public PlayInChannelAction(string channelId, AbstractIntervalAction action, IChannelControllable animationPlayer,
            bool doOnActionEnd = true)
        {
            _channelId = channelId;
            _animationPlayer = animationPlayer;
            _doOnActionEnd = doOnActionEnd;
            _animationPlayer.AddInChannel(channelId, action);
        }

        protected override AbstractIntervalAction Build()
        {
            // The flag is passed straight to FuncIntervalAction as its second argument.
            return new Evtero.Actions.Interval.FuncIntervalAction(() =>
            {
                _animationPlayer.PlayChannel(_channelId);
            }, _doOnActionEnd);
        }
    }
}
