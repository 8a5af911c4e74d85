/*
 * Turns game models into paged arena icon view models and keeps layout state between calls. The
 * Rebuild methods take no game list, so they work from whatever earlier builds, removals, room
 * titles and extra items left behind.
 */
#nullable enable

using System.Collections.Generic;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Games.API.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Games.API.GameIcon
{
    public interface IGameIconViewModelBuilder
    {
        GameIconViewModel Build(GameModel gameModel);
        /// <summary>
        /// Returns a two-dimensional grid built from the flat icon list and the per-page count; the
        /// navigation type defaults to MultiRoom.
        /// </summary>
        ArenaIconViewModel[,] BuildArenaModel(List<GameIconViewModel> games, int gamesPerPage, ArenaNavigationType arenaNavigationType = ArenaNavigationType.MultiRoom);
        /// <summary>
        /// Despite the shared name, this overload maps one machine DTO to a GameModel using the
        /// features, user level, login mode and machine type.
        /// </summary>
        GameModel BuildArenaModel(MachineModel dto, IFeatureProvider featureProvider, int userLevel, LoginMode loginMode, string machineType);
        List<GameIconViewModel> BuildArena(GameModel[] games, int gamesPerPage, ArenaRoom arenaRoom);
        ArenaIconViewModel[] GetVisibleExtraItems();
        void AddRoomTitle(RoomTitleType roomTitleType);
        void AddEmptyPage(List<GameIconViewModel> gameIconsList, int gamesPerPage, ArenaRoom arenaRoom);
        List<GameIconViewModel> RebuildGameIcons(int gamesPerPage, ArenaRoom arenaRoom, ArenaNavigationType arenaNavigationType = ArenaNavigationType.MultiRoom);
        List<GameIconViewModel> RebuildGameIconsWithEmptyPage(int gamesPerPage, ArenaRoom arenaRoom);
        void RemoveGame(GameIconViewModel game);
        List<GameIconViewModel> BuildSlotoClubMachines(GameModel[] machines, int gamesPerPage, ArenaRoom arenaRoom);
        void RegisterExtraVerticalItems<T>(List<T> extraItems, bool fromStart = true) where T: ArenaIconViewModel;
        void UnregisterExtraVerticalItems<T>(List<T> extraItems) where T: ArenaIconViewModel;
        void SetMaxSupportedVisibleExtraItem(int maxExtraItem);
    }
}
