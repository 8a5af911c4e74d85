/*
 * Favorites API for stand mode: GetFavoritesMachines returns an already completed task with an
 * empty machine array, so there are never any favorite machines to show.
 */
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Favorites.API;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Stand.Api
{
    public class StandFavoritesApi : IFavoritesApi
    {
        public Task<MachineModel[]> GetFavoritesMachines()
        {
            return Task.FromResult(new MachineModel[0]);
        }

        public Task<int[]> GetFavoritesMachinesIds()
        {
            throw new System.NotImplementedException();
        }

        public Task AddMachinesToFavorite(int[] machineIds)
        {
            throw new System.NotImplementedException();
        }

        public Task RemoveMachinesFromFavorite(int[] machineIds)
        {
            throw new System.NotImplementedException();
        }
    }
}
