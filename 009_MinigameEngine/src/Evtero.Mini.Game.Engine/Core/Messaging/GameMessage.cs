/*
 * Data carrier for game-level state: the sharing flag, the selection, the current round message
 * and whether the game has ended.
 */
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Core.Messaging
{
    public class GameMessage : IGameMessage
    {
        public bool IsShare { get; set; }

        public SelectionEventArgs SelectionArgs { get; set; }


        public IRoundMessage RoundMessage { get; set; }

        public bool IsEnded { get; set; }
    }
}
