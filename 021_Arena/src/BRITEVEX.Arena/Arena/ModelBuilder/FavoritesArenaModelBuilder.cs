/*
 * Builds the favorites room grid from the "favorites/machines" game set with an empty page added.
 * Neither the first build nor RebuildModel calls ModifyModel, so no separator is ever hidden here.
 */
using System.Linq;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Arena.ModelBuilder
{
    public class FavoritesArenaModelBuilder : ArenaModelBuilderBase, IArenaModelBuilder
    {
        public FavoritesArenaModelBuilder(IGameIconViewModelBuilder gameIconViewModelBuilder, GameSession gameSession) : base(gameIconViewModelBuilder, gameSession)
        {
        }

        public ArenaIconViewModel[,] BuildArenaModel(int gamesPerPage, ArenaRoom arenaRoom)
        {
            // The favorites title goes to the icon builder before the layout call that uses it.
            GameIconViewModelBuilder.AddRoomTitle(RoomTitleType.Favorites);

            var favoriteGames = GameSession.Games.GetGameModelsByType("favorites/machines").ToArray();

            var gameList = GameIconViewModelBuilder.BuildArena(favoriteGames, gamesPerPage, arenaRoom);

            // AddEmptyPage runs before AddGamesToList, so any icons it adds to gameList are also
            // sorted into the real and dummy lists.
            GameIconViewModelBuilder.AddEmptyPage(gameList, gamesPerPage, arenaRoom);
            AddGamesToList(gameList);

            return GameIconViewModelBuilder.BuildArenaModel(gameList, gamesPerPage, ArenaNavigationType.Map);
        }

        /// <summary>
        /// Overrides the base rebuild so the empty page is kept through
        /// RebuildGameIconsWithEmptyPage, and skips ModifyModel.
        /// </summary>
        public override ArenaIconViewModel[,] RebuildModel(int gamesPerPage, ArenaRoom arenaRoom)
        {
            var list = GameIconViewModelBuilder.RebuildGameIconsWithEmptyPage(gamesPerPage, arenaRoom);
            UpdateDummyIconList(list);

            return GameIconViewModelBuilder.BuildArenaModel(list, gamesPerPage, ArenaNavigationType.Map);
        }
    }
}
