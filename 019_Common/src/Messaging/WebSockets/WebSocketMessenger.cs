using System;
using WebSockets;
using XLog;

namespace Messaging.WebSockets
{
    /// <summary>Hands each message the WebSocket connection receives to the listeners.</summary>
    public sealed class WebSocketMessenger : RawMessenger<WebSocketMessage>, IWebSocketMessenger, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(WebSocketMessenger));

        private readonly IWebSocketConnection _connection;

        public WebSocketMessenger(IWebSocketConnection connection)
        {
            _connection = connection;
            _connection.MessageReceived += OnMessageReceived;
        }

        public void Dispose()
        {
            _connection.MessageReceived -= OnMessageReceived;
        }

        private async void OnMessageReceived(WebSocketMessage message)
        {
            try
            {
                await Deliver(message);
            }
            catch (Exception e)
            {
                Log.Error("A listener failed on a WebSocket message", e);
            }
        }
    }
}
