using System;
using System.Threading;
using System.Threading.Tasks;

namespace Messaging
{
    /// <summary>A messaging transport: connected with its connect data, closed with its disconnect data.
    /// Disconnected is raised when the connection goes down, whoever closed it.</summary>
    public interface IConnection<TConnectData, TDisconnectData>
    {
        event Action<MessagingDisconnectedEventArgs> Disconnected;

        bool IsConnected { get; }

        Task Connect(TConnectData connectData, CancellationToken cancellationToken);

        Task Disconnect(TDisconnectData disconnectData, CancellationToken cancellationToken);
    }
}
