/*
 * Wraps one STOMP frame as a message; ToString returns the frame's own text, so a null frame
 * throws there.
 */
using Messaging.Stomp.Frames;

namespace Messaging.Stomp
{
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
