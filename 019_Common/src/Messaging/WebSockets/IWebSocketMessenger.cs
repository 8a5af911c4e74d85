using WebSockets;

namespace Messaging.WebSockets
{
    /// <summary>The WebSocket's received messages, handed to its listeners.</summary>
    public interface IWebSocketMessenger : IRawMessenger<WebSocketMessage>
    {
    }
}
