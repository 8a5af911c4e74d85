using System;
using Messaging;

namespace BRITEVEX.Viper.Extensions.Messaging
{
    // The features' messaging: the connection's state and its changes, and subscriptions to a message type, by its
    // payload or by the whole message; a handler answers whether it handled the message.
    public interface IMessagingService
    {
        event Action Connected;

        event Action<MessagingDisconnectedEventArgs> Disconnected;

        bool IsConnected { get; }

        IDisposable Subscribe<TPayload>(Func<TPayload, bool> handler, string messageType,
            MessageReplayMode replayMode = MessageReplayMode.None);

        IDisposable SubscribeRaw<TPayload>(Func<Message<TPayload>, bool> rawHandler, string messageType,
            MessageReplayMode replayMode = MessageReplayMode.None);
    }
}
