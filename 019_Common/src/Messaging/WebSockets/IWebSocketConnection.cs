/*
 * WebSocket connection contract: connect and disconnect with WebSocket data, send text, and raise
 * MessageReceived for each message.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WebSockets;

namespace Messaging.WebSockets
{
    public interface IWebSocketConnection : IConnection<WebSocketConnectData, WebSocketDisconnectData>
    {
        event Action<WebSocketMessage> MessageReceived;

        Task Send(string text, CancellationToken cancellationToken);
    }
}
