using System;

namespace MinigameEngine.Infrastructure.Messaging
{
    /// <summary>A round has played the actions of a message and waits for the player.</summary>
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
