/*
 * Contract for turning a room's games into a two-dimensional grid of arena icons, sized by games
 * per page, with a rebuild and the removal of single games. It also exposes the game list, the
 * dummy game list and the icon view model builder it works from.
 */
namespace BRITEVEX.Arena.Arena.ModelBuilder
{
    using System.Collections.Generic;

    using BRITEVEX.Contracts.Arena;
    using BRITEVEX.Games.API.GameIcon;
    using BRITEVEX.Games.API.Model;

    public interface IArenaModelBuilder
    {
        IGameIconViewModelBuilder GameIconViewModelBuilder { get; }

        List<GameIconViewModel> Games { get; }

        List<GameIconViewModel> DummyGames { get; }

        ArenaIconViewModel[,] BuildArenaModel(
            int gamesPerPage,
            ArenaRoom arenaRoom);

        ArenaIconViewModel[,] RebuildModel(int gamesPerPage, ArenaRoom arenaRoom);        

        void RemoveGame(GameIconViewModel game);
    }
}
