/*
 * An interval action that stays running until a channel on the player reports the Stopped status.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.AnimationPlayer.Types;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer
{
    public class WaitForChannelStopAction : Evtero.Actions.Interval.AbstractIntervalAction
    {
        private readonly string _channelId;
        private readonly IChannelControllable _animationPlayer;
        private IChannelState _channelState;

        public WaitForChannelStopAction(string channelId, IChannelControllable animationPlayer)
        {
            _channelId = channelId;
            _animationPlayer = animationPlayer;
        }

        public override void Begin()
        {
            base.Begin();
            // The channel state is looked up once per Begin. Update re-reads Status only from this
            // object and never calls GetChannelState again.
            _channelState = _animationPlayer.GetChannelState(_channelId);
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            // Returning true marks the action done; any status other than Stopped keeps it
            // waiting.
            return _channelState.Status == ChannelStatus.Stopped;
        }
    }
}
