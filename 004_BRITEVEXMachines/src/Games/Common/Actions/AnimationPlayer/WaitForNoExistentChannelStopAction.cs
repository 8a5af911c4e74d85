/*
 * Waits until a channel first changes status and then reaches Stopped. The status seen at
 * construction is the baseline. Update polls the player until a different status appears, then
 * switches to that state object and only from then on tests for Stopped. A channel already stopped
 * at construction therefore does not end the wait.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.AnimationPlayer.Types;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer
{
    public class WaitForNoExistentChannelStopAction : Evtero.Actions.Interval.AbstractIntervalAction
    {
        private readonly string _channelId;
        private readonly IChannelControllable _animationPlayer;
        private IChannelState _channelState;
        private bool _isChannelExistent;

        public WaitForNoExistentChannelStopAction(string channelId, IChannelControllable animationPlayer)
        {
            _channelId = channelId;
            _animationPlayer = animationPlayer;
            _channelState = _animationPlayer.GetChannelState(_channelId);
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            if (_isChannelExistent == false)
            {
                // Detecting the change takes one frame: this pass always returns false, even if
                // the new status is already Stopped.
                var channelState = _animationPlayer.GetChannelState(_channelId);
                if (channelState.Status != _channelState.Status)
                {
                    _channelState = channelState;
                    _isChannelExistent = true;
                }
                return false;
            }
            return _channelState.Status == ChannelStatus.Stopped;
        }
    }
    
}
