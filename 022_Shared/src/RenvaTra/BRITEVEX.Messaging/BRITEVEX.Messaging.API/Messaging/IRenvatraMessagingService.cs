/*
 * Disposable messaging connection contract with connect and disconnect tasks that take optional
 * cancellation, connection events, state, protocol name, latency and the IMessenger in use.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Messaging;

namespace BRITEVEX.Messaging
{
    public interface IRenvatraMessagingService : IDisposable
    {
        event Action Connected;

        event Action<MessagingDisconnectedEventArgs> Disconnected;

        bool IsEnabled { get; }

        bool IsConnected { get; }

        bool IsSecureConnection { get; }

        IMessenger Messenger { get; }

        MessagingState State { get; }

        string ProtocolName { get; }

        /// <summary>
        /// Latency is nullable, so callers must handle a missing value.
        /// </summary>
        TimeSpan? Latency { get; }

        Task<MessagingConnectResult> Connect(CancellationToken cancellationToken = default(CancellationToken));

        Task<MessagingDisconnectResult> Disconnect(CancellationToken cancellationToken = default(CancellationToken));

        Task FromMessagingConnected();

        /// <summary>
        /// Completes with the same argument type that the Disconnected event carries.
        /// </summary>
        Task<MessagingDisconnectedEventArgs> FromMessagingDisconnected();
    }
}
