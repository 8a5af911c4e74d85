/*
 * Event data carrying a round's index and its round message; both are set once in the constructor
 * and are read-only to everyone else.
 */
using System;

namespace MinigameEngine.Infrastructure.Messaging
{
    public class RoundReadyEventArgs : EventArgs
    {
        public RoundReadyEventArgs(int roundIndex, IRoundMessage roundContext)
        {
            RoundIndex = roundIndex;
            RoundContext = roundContext;
        }

        public int RoundIndex { get; private set; }

        public IRoundMessage RoundContext { get; private set; }
    }
}
