/*
 * Favorites service shaped like the API. Here add and remove return Task<bool> where the API
 * versions return a plain Task, and the two update methods take the games repository as input.
 */
using System.Threading.Tasks;
using BRITEVEX.Games.API.Games;

namespace BRITEVEX.Shared.Favorites.Service
{
    public interface IFavoritesService
    {
        Task UpdateFavoritesMachines(IGamesRepository gamesRepository);
        Task UpdateFavoritesMachinesIds(IGamesRepository gamesRepository);
        Task<int[]> GetFavoritesMachinesIds();
        Task<bool> AddMachinesToFavorite(int[] machineIds);
        Task<bool> RemoveMachinesFromFavorite(int[] machineIds);
    }
}
