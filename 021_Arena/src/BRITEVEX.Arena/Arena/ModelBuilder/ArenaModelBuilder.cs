/*
 * Builds the map-navigation arena grid for the classic room or for the lobby game set. It picks
 * the games by room, lets the shared icon builder lay them out into pages, and sorts the resulting
 * icons into the base class's real and dummy lists. It then turns the list into a two-dimensional
 * model and runs ModifyModel on it. The override here replaces the first page separator once
 * enough extra items are visible.
 */
using System.Linq;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using RoomTitleType = BRITEVEX.Games.API.Model.RoomTitleType;

namespace BRITEVEX.Arena.Arena.ModelBuilder
{
    public class ArenaModelBuilder : ArenaModelBuilderBase, IArenaModelBuilder
    {
        private const int ExtraItemsCountToHideFirstSeparator = 3;

        public ArenaModelBuilder(IGameIconViewModelBuilder gameIconViewModelBuilder, GameSession gameSession) : base(gameIconViewModelBuilder, gameSession)
        {
        }

        public virtual ArenaIconViewModel[,] BuildArenaModel(int gamesPerPage, ArenaRoom arenaRoom)
        {
            // Every room other than Classic, Main included, reads the "lobby" game set, and only
            // Classic gets a room title.
            var isClassicRoom = arenaRoom == ArenaRoom.Classic;
            var games = arenaRoom == ArenaRoom.Classic ?
                GameSession.Games.GetGameModelsByType("classic") :
                GameSession.Games.GetGameModelsByType("lobby");

            if (isClassicRoom)
            {
                // The title is added to the icon builder before BuildArena runs on the same
                // builder.
                GameIconViewModelBuilder.AddRoomTitle(RoomTitleType.ClassicSlot);
            }

            var gameList = GameIconViewModelBuilder.BuildArena(games.ToArray(), gamesPerPage, arenaRoom);

            AddGamesToList(gameList);

            var model = GameIconViewModelBuilder.BuildArenaModel(gameList, gamesPerPage, ArenaNavigationType.Map);

            ModifyModel(model);

            return model;
        }

        protected override void ModifyModel(ArenaIconViewModel[,] model)
        {
            // With the threshold of 3, three or more visible extra items hide the separator, while
            // two leave the model as built.
            var visibleExtraItemsCount = GameIconViewModelBuilder.GetVisibleExtraItems().Length;
            if (visibleExtraItemsCount >= ExtraItemsCountToHideFirstSeparator)
            {
                HideFirstSeparator(model);
            }
        }

        private static void HideFirstSeparator(ArenaIconViewModel[,] model)
        {
            // Only column 0 is scanned, down the first dimension, and the loop stops at the first
            // PageSeparatorData. Later separators are kept, and a model with none is left
            // unchanged.
            for (int i = 0; i < model.GetLength(0); i++)
            {
                if (model[i, 0] is PageSeparatorData)
                {
                    model[i, 0] = new EmptyPageSeparatorData(false);
                    break;
                }
            }
        }
    }
}
