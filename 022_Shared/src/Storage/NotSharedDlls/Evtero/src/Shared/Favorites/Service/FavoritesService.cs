/*
 * Wraps the favorites API with error handling and uses a flag in the shared GamesRepositoryStorage
 * to track whether favorites have been loaded. Full favorite machines are loaded through a proxied
 * UpdateMachines command, and ids alone through the API. Both set the flag, so once either has
 * run, the ids fetch is skipped. Add and remove report a bool: a recoverable failure gives false,
 * while a BadResponseException is ignored and still counts as true.
 */
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Utils;
using BRITEVEX.Games.API.Command.UpdateMachines;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Favorites.API;
using ApiCommunication.Exceptions;

namespace BRITEVEX.Shared.Favorites.Service
{
    public class FavoritesService : IFavoritesService
    {
        /// <summary>
        /// Passed to UpdateMachines as its machine receive timeout, in seconds.
        /// </summary>
        private const int FavoritesReceiveTimeoutSeconds = 15;

        private readonly IFavoritesApi _favoritesApi;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly GenericCommandProxy _commandProxy;
        private readonly GamesRepositoryStorage _storage;

        public FavoritesService(
            IFavoritesApi favoritesApi,
            GamesRepositoryStorage storage,
            IExecutionStrategies executionStrategies,
            GenericCommandProxy commandProxy)
        {
            _favoritesApi = favoritesApi;
            _storage = storage;
            _executionStrategies = executionStrategies;
            _commandProxy = commandProxy;
        }

        public Task UpdateFavoritesMachines(IGamesRepository gamesRepository)
        {
            // Set before the command runs, so a concurrent or later UpdateFavoritesMachinesIds
            // skips its own request.
            _storage.IsFavoritesUpdated = true;

            // The favorites list is requested with filtering off and the fixed 15-second receive
            // timeout.
            var parameters = new UpdateMachinesCommandParams
            {
                MachineType = "favorites/machines",
                GamesRepository = gamesRepository,
                AdditionalParameters = new UpdateMachinesParams(
                    filterIsEnabled: false, 
                    machinesReceiveTimeoutSec: FavoritesReceiveTimeoutSeconds)
            };

            return _commandProxy.Execute(
                "SM.Games:MachinesService",
                "UpdateMachines",
                parameters);
        }

        public async Task UpdateFavoritesMachinesIds(IGamesRepository gamesRepository)
        {
            // The flag is set before awaiting, so an overlapping call sees it and returns at once
            // instead of sending a second request.
            if (!_storage.IsFavoritesUpdated)
            {
                _storage.IsFavoritesUpdated = true;
                int[] machinesIds = await GetFavoritesMachinesIds(null);
                // Null here means a recoverable failure, because null is the fallback passed in;
                // the flag is cleared so the next call retries. An empty array is a real empty
                // list and keeps the flag set.
                if (machinesIds == null)
                {
                    _storage.IsFavoritesUpdated = false;
                    return;
                }
                gamesRepository.UpdateFavoritesIds(machinesIds);
            }
        }

        /// <summary>
        /// Public callers get an empty array on a recoverable failure, so they cannot tell it apart
        /// from having no favorites.
        /// </summary>
        public Task<int[]> GetFavoritesMachinesIds() => GetFavoritesMachinesIds(new int[0]);

        private async Task<int[]> GetFavoritesMachinesIds(int[] onRecoverableException) =>
            await Exec.AsyncBlock(() =>
                    _favoritesApi.GetFavoritesMachinesIds())
                .With(func =>
                    _executionStrategies.ReturnOnRecoverableException(func, onRecoverableException))
                .Build()
                .ConfigureAwait(false);

        public async Task<bool> AddMachinesToFavorite(int[] machineIds)
        {
            // Starts true and is cleared only by the recoverable-exception callback; a
            // BadResponseException is ignored and leaves it true.
            var result = true;
            await Exec.AsyncBlock(() =>
                    _favoritesApi.AddMachinesToFavorite(machineIds))
                .With(func =>
                    _executionStrategies.IgnoreException<BadResponseException>(func))
                .With(func =>
                    _executionStrategies.ExecuteOnRecoverableException(
                        func,
                        () => { result = false; }))
                .Build()
                .ConfigureAwait(false);

            return result;
        }

        public async Task<bool> RemoveMachinesFromFavorite(int[] machineIds)
        {
            // Follows the same outcome rules as AddMachinesToFavorite.
            var result = true;
            await Exec.AsyncBlock(() =>
                    _favoritesApi.RemoveMachinesFromFavorite(machineIds))
                .With(func =>
                    _executionStrategies.IgnoreException<BadResponseException>(func))
                .With(func =>
                    _executionStrategies.ExecuteOnRecoverableException(
                        func,
                        () => { result = false; }))
                .Build()
                .ConfigureAwait(false);

            return result;
        }
    }
}
