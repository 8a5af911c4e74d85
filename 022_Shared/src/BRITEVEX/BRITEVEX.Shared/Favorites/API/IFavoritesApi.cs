/*
 * Remote favorites calls: read the favorite machine ids, and add or remove a batch of ids.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Favorites.API
{
    public interface IFavoritesApi
    {
        Task<int[]> GetFavoritesMachinesIds();
        Task AddMachinesToFavorite(int[] machineIds);
        Task RemoveMachinesFromFavorite(int[] machineIds);
    }
}
