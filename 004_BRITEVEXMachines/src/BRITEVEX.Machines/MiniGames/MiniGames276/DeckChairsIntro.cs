/*
 * Builds messages for an intro where one of the buttons 0, 1 and 2 selects a game, followed by a
 * jump to that game's video round.
 */
using System.Collections.Generic;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;

namespace BRITEVEX.Machines.MiniGames.MiniGames276
{
    public class DeckChairsIntro
    {
        private const string StrAllBtns = "ALLBTNS";
        private const string StrGameIds = "GAMEIDS";
        private const string StrGameId = "GAMEID";

        public bool IsActive;
        public bool IsVideoPlaying;

        public IMessageCore CreateSelectGameMessage(List<int> gameIds, SelectionEventArgs selectionArgs)
        {
            // A Win result with one pick; the client's selection is passed through as given.
            var message = new RoundMessage
            {
                Result = MessageResult.Win,
                Picks = 1,
                SelectionArgs = selectionArgs
            };
            message.SetValue(StrAllBtns, new[]{0,1,2});
            message.SetValue(StrGameIds, gameIds);
            message.SetValue(StrGameId, gameIds);

            return message;
        }

        public IMessageCore CreateShowVideoMessage(int gameId)
        {
            IsVideoPlaying = true;

            // The round index is gameId + 1, so game 0 opens round 1.
            return new NextRoundMessage(gameId + 1, new RoundMessage());
        }
    }
}
