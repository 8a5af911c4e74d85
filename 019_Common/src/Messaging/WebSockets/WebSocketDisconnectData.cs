namespace Messaging.WebSockets
{
    /// <summary>Why the client closes the WebSocket (sent in the close frame).</summary>
    public sealed class WebSocketDisconnectData
    {
        public WebSocketDisconnectData(string reason = null)
        {
            Reason = reason ?? "client disconnect";
        }

        public string Reason { get; }
    }
}
