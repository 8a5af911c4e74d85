/*
 * Event that carries an array of game icon view models. The constructor stores the array as given.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Arena.Arena.Events
{
    public class ArenaGamesUpdatedEvent : IEvent
    {
        public readonly GameIconViewModel[] Game;

        public ArenaGamesUpdatedEvent(GameIconViewModel[] game)
        {
            Game = game;
        }
    }
}
