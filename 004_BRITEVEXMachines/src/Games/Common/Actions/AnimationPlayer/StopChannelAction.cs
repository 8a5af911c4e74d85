/*
 * Produces an action that stops the named channel on the player when it runs. The player and
 * channel id are only stored at construction, so the stop happens when the built action is reached
 * in its sequence. doOnActionEnd goes to FuncIntervalAction unchanged.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationPlayer.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer
{
    public class StopChannelAction : BaseAction
    {
        private readonly string _channelId;
        private readonly IChannelControllable _animationPlayer;
        private readonly bool _doOnActionEnd;

        public StopChannelAction(string channelId, IChannelControllable animationPlayer, bool doOnActionEnd = true)
        {
            _channelId = channelId;
            _animationPlayer = animationPlayer;
            _doOnActionEnd = doOnActionEnd;
        }

        protected override AbstractIntervalAction Build()
        {
            return new Evtero.Actions.Interval.FuncIntervalAction(() =>
            {
                _animationPlayer.StopChannel(_channelId);
            }, _doOnActionEnd);
        }
    }
}
