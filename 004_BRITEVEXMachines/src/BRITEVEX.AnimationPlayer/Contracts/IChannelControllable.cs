/*
 * Controls named animation channels: queue actions in a channel, play or stop it, query its state,
 * and be notified or await, with cancellation, when it finishes. PlayInTemporaryChannel runs one
 * action without naming a channel.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.AnimationPlayer.Contracts
{
    public interface IChannelControllable
    {
        void AddInChannel(string channelId, AbstractIntervalAction action);
        void PlayChannel(string channelId);
        void StopChannel(string channelId);
        void PlayInTemporaryChannel(AbstractIntervalAction action);
        IChannelState GetChannelState(string channelId);
        void RegisterOnChannelFinished(string channelId, Action<string> onFinished);
        Task PlayAndWaitForChannelFinished(string channelId, AbstractIntervalAction action, CancellationToken token);
        Task WaitForChannelFinished(string channelId, CancellationToken token);
    }
}
