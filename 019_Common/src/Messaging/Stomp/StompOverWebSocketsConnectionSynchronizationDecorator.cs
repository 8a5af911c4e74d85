using System;
using System.Threading;
using System.Threading.Tasks;
using Messaging.Stomp.Frames;
using Messaging.WebSockets;

namespace Messaging.Stomp
{
    /// <summary>Lets one connect, disconnect or send run at a time on the STOMP connection it wraps.</summary>
    public sealed class StompOverWebSocketsConnectionSynchronizationDecorator : IStompOverWebSocketsConnection
    {
        private readonly IStompOverWebSocketsConnection _connection;
        private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);

        public StompOverWebSocketsConnectionSynchronizationDecorator(IStompOverWebSocketsConnection connection)
        {
            _connection = connection;
        }

        public event Action<MessagingDisconnectedEventArgs> Disconnected
        {
            add { _connection.Disconnected += value; }
            remove { _connection.Disconnected -= value; }
        }

        public event Action<StompMessage> MessageReceived
        {
            add { _connection.MessageReceived += value; }
            remove { _connection.MessageReceived -= value; }
        }

        public bool IsConnected => _connection.IsConnected;

        public Task Connect(StompConnectData<WebSocketConnectData> connectData, CancellationToken cancellationToken)
        {
            return Serialized(() => _connection.Connect(connectData, cancellationToken), cancellationToken);
        }

        public Task Disconnect(StompDisconnectData<WebSocketDisconnectData> disconnectData, CancellationToken cancellationToken)
        {
            return Serialized(() => _connection.Disconnect(disconnectData, cancellationToken), cancellationToken);
        }

        public Task Send(StompFrame frame, CancellationToken cancellationToken)
        {
            return Serialized(() => _connection.Send(frame, cancellationToken), cancellationToken);
        }

        private async Task Serialized(Func<Task> action, CancellationToken cancellationToken)
        {
            await _gate.WaitAsync(cancellationToken);
            try
            {
                await action();
            }
            finally
            {
                _gate.Release();
            }
        }
    }
}
