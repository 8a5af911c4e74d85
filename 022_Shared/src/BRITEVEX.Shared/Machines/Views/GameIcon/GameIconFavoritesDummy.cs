/*
 * Adapts a game icon view model into a game icon model without adding behaviour of its own.
 */
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class GameIconFavoritesDummy : GameIconModel
    {
        public GameIconFavoritesDummy(GameIconViewModel gameIconViewModel) : base(gameIconViewModel)
        {
        }
    }
}
