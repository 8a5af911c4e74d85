using System;
using System.Threading;
using System.Threading.Tasks;
using WebSockets;

namespace Messaging.WebSockets
{
    /// <summary>Lets one connect, disconnect or send run at a time on the WebSocket connection it wraps.</summary>
    public sealed class WebSocketConnectionSynchronizationDecorator : IWebSocketConnection
    {
        private readonly IWebSocketConnection _connection;
        private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);

        public WebSocketConnectionSynchronizationDecorator(IWebSocketConnection connection)
        {
            _connection = connection;
        }

        public event Action<MessagingDisconnectedEventArgs> Disconnected
        {
            add { _connection.Disconnected += value; }
            remove { _connection.Disconnected -= value; }
        }

        public event Action<WebSocketMessage> MessageReceived
        {
            add { _connection.MessageReceived += value; }
            remove { _connection.MessageReceived -= value; }
        }

        public bool IsConnected => _connection.IsConnected;

        public Task Connect(WebSocketConnectData connectData, CancellationToken cancellationToken)
        {
            return Serialized(() => _connection.Connect(connectData, cancellationToken), cancellationToken);
        }

        public Task Disconnect(WebSocketDisconnectData disconnectData, CancellationToken cancellationToken)
        {
            return Serialized(() => _connection.Disconnect(disconnectData, cancellationToken), cancellationToken);
        }

        public Task Send(string text, CancellationToken cancellationToken)
        {
            return Serialized(() => _connection.Send(text, cancellationToken), cancellationToken);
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
