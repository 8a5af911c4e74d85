/*
 * Disconnect inputs carrying a reason, which becomes "client disconnect" when none is given.
 */
namespace Messaging.WebSockets
{
    public sealed class WebSocketDisconnectData
    {
        public WebSocketDisconnectData(string reason = null)
        {
            Reason = reason ?? "client disconnect";
        }

        public string Reason { get; }
    }
}
