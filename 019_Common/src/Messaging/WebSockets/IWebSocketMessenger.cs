/*
 * Raw messenger specialised to carry WebSocket messages, with no extra members.
 */
using WebSockets;

namespace Messaging.WebSockets
{
    public interface IWebSocketMessenger : IRawMessenger<WebSocketMessage>
    {
    }
}
