using Messaging.Stomp.Frames;

namespace Messaging.Stomp
{
    /// <summary>A frame the server sent on the STOMP connection (MESSAGE, RECEIPT, ERROR...).</summary>
    public sealed class StompMessage
    {
        public StompMessage(StompFrame frame)
        {
            Frame = frame;
        }

        public StompFrame Frame { get; }

        public override string ToString()
        {
            return Frame.ToString();
        }
    }
}
