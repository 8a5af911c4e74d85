/*
 * STOMP connection whose transport connect and disconnect data are the WebSocket types.
 */
using Messaging.WebSockets;

namespace Messaging.Stomp
{
    public interface IStompOverWebSocketsConnection : IStompConnection<WebSocketConnectData, WebSocketDisconnectData>
    {
    }
}
