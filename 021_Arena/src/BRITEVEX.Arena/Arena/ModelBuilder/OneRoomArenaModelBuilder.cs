/*
 * Builds the one-screen variant of the classic and lobby arena. The first build is inherited
 * unchanged, but RebuildModel ignores gamesPerPage and uses a fixed 2 with OneScreen navigation.
 * That rebuild does not call ModifyModel.
 */
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Arena.ModelBuilder
{
    public class OneRoomArenaModelBuilder : ArenaModelBuilder
    {
        public OneRoomArenaModelBuilder(IGameIconViewModelBuilder gameIconViewModelBuilder, GameSession gameSession) : base(gameIconViewModelBuilder, gameSession)
        {
        }

        public override ArenaIconViewModel[,] RebuildModel(int gamesPerPage, ArenaRoom arenaRoom)
        {
            // The visible extra-item limit is raised to 100 before RebuildGameIcons, so the new
            // limit applies to this rebuild.
            GameIconViewModelBuilder.SetMaxSupportedVisibleExtraItem(100);
            var list = GameIconViewModelBuilder.RebuildGameIcons(2, arenaRoom, ArenaNavigationType.OneScreen);
            UpdateDummyIconList(list);

            return GameIconViewModelBuilder.BuildArenaModel(list, 2, ArenaNavigationType.OneScreen);
        }
    }
}
