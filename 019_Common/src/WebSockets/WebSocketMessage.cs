/*
 * Immutable WebSocket message holding a text or a binary payload; IsTextMessage is set only by the
 * text constructor.
 */
namespace WebSockets
{
    public sealed class WebSocketMessage
    {
        public WebSocketMessage(string textPayload)
        {
            TextPayload = textPayload;
            IsTextMessage = true;
        }

        public WebSocketMessage(byte[] binaryPayload)
        {
            BinaryPayload = binaryPayload;
        }

        public bool IsTextMessage { get; }

        public string TextPayload { get; }

        public byte[] BinaryPayload { get; }

        public override string ToString()
        {
            // Binary messages print only their size, e.g. "binary: 12 bytes", with a null payload
            // counted as 0.
            return IsTextMessage ? TextPayload : "binary: " + (BinaryPayload == null ? 0 : BinaryPayload.Length) + " bytes";
        }
    }
}
