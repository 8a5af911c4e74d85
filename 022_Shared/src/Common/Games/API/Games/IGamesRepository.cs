/*
 * Holds the game catalogue and updates it in place: machines by type, favorite ids, unlocks by
 * level, badges and heroes labels. It also answers lookups by id, resource id, unlock level and
 * type. Separate checks report whether a game is downloaded and whether it can launch.
 */
using System.Collections.Generic;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Games
{
    public interface IGamesRepository
    {
        void UpdateMachinesByType(MachineModel[] toArray, string machineType);
        void UpdateFavoritesIds(int[] machineIds);
        void UpdateUnlockedGames(int level);
        bool IsAllMachineIdsAvailable(int[] machineIds);
        GameModel GetById(int gameId);
        bool IsDownloaded(GameModel game);
        bool CanLaunch(GameModel game);

        GameModel[] All { get; }
        GameModel[] GetAllByResourceId(int resourceId);

        GameModel[] FindByUnlockLevel(int level);
        IEnumerable<GameModel> GetGameModelsByType(string type);
        void UpdateBadges(List<System.Tuple<int, string>> badgesConfig);
        void UpdateSlotoHeroesLabels(List<int> machinesList);
    }
}
