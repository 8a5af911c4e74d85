/*
 * Bundles what a game launch needs: the arena room, an icon view model wrapping the game, and the
 * launch source with optional extra and origin ids.
 */
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Command.LaunchGame
{
    public class LaunchGameParams
    {
        public ArenaRoom Room;
        public GameIconViewModel GameIconViewModel;
        public GameLaunchSource LaunchSource;
        public string LaunchSourceAdditionalId;
        public string OriginId;

        /// <summary>
        /// Room is always ArenaRoom.Default here and both ids default to empty strings; the
        /// parameterless constructor sets none of this, so every field keeps its type default until
        /// assigned.
        /// </summary>
        public LaunchGameParams(GameModel game, GameLaunchSource source, string launchSourceAdditionalId = "", string originId = "")
        {
            GameIconViewModel = new GameIconViewModel { GameModel = game };
            LaunchSource = source;
            Room = ArenaRoom.Default;
            LaunchSourceAdditionalId = launchSourceAdditionalId;
            OriginId = originId;
        }

        public LaunchGameParams()
        { }
    }
}
