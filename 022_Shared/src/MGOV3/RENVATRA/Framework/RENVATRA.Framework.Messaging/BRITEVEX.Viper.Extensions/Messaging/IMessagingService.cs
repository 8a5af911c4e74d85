/*
 * Messaging connection contract with connect and disconnect events and subscriptions by message
 * type.
 */
using System;
using Messaging;

namespace BRITEVEX.Viper.Extensions.Messaging
{
    public interface IMessagingService
    {
        event Action Connected;

        event Action<MessagingDisconnectedEventArgs> Disconnected;

        bool IsConnected { get; }

        /// <summary>
        /// Subscribe hands the handler only the payload, while SubscribeRaw passes the whole
        /// message. Both return a disposable subscription, and replay defaults to None.
        /// </summary>
        IDisposable Subscribe<TPayload>(Func<TPayload, bool> handler, string messageType,
            MessageReplayMode replayMode = MessageReplayMode.None);

        IDisposable SubscribeRaw<TPayload>(Func<Message<TPayload>, bool> rawHandler, string messageType,
            MessageReplayMode replayMode = MessageReplayMode.None);
    }
}
