/*
 * Declares a connection with async connect and disconnect that take typed data and a cancellation
 * token, a connected flag and a disconnect event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Messaging
{
    public interface IConnection<TConnectData, TDisconnectData>
    {
        event Action<MessagingDisconnectedEventArgs> Disconnected;

        bool IsConnected { get; }

        Task Connect(TConnectData connectData, CancellationToken cancellationToken);

        Task Disconnect(TDisconnectData disconnectData, CancellationToken cancellationToken);
    }
}
