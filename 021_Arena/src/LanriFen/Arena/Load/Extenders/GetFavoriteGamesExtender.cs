using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Contracts.Arena;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Favorites.Service;
using static SYDENOR.Common.Utils.TaskResultNode.TaskNodeResultKeyNames;

namespace BRITEVEX.Arena.Load.Extenders
{
    /// <summary>
    /// Refreshes the favorite machines from the games repository built earlier, but only when the
    /// Favorites segment is enabled and the stored room is the slots lobby. The storage's
    /// favorites-updated flag is reset on every run, whether or not the refresh happens.
    /// </summary>
    public class GetFavoriteGamesExtender : TaskResultNodeBase
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly IFavoritesService _favoritesService;
        private readonly GamesRepositoryStorage _storage;

        public GetFavoriteGamesExtender(
            IFeatureProvider featureProvider,
            IFavoritesService favoritesService,
            GamesRepositoryStorage storage)
        {
            _featureProvider = featureProvider;
            _favoritesService = favoritesService;
            _storage = storage;
        }

        public override async Task Execute()
        {
            var gamesRepository = GetResult(TaskNodeResultKeyNames.GamesRepository) as GamesRepository;
            await GetFavoritesGames(gamesRepository);
        }

        private async Task GetFavoritesGames(GamesRepository gamesRepository)
        {
            // The reset comes before the condition, so a skipped refresh still leaves the flag
            // false.
            _storage.IsFavoritesUpdated = false;

            // Both conditions must hold; in any room other than SlotsLobby, favorites are never
            // requested.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.Favorites) &&
                _storage.Room.Equals(ArenaRoom.SlotsLobby))
            {
                await _favoritesService.UpdateFavoritesMachines(gamesRepository);
            }
        }
    }
}
