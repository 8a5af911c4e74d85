/*
 * Event payload carrying one game model, set once in the constructor and exposed as a readonly
 * field.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Arena.Arena.Favorites
{
    public class GameRemovedFromFavoritesEvent : IEvent
    {
        public readonly GameModel Game;

        public GameRemovedFromFavoritesEvent(GameModel game)
        {
            this.Game = game;
        }
    }
}
