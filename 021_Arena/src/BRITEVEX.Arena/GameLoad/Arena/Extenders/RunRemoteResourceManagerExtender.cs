/*
 * Starts the remote resource manager for the game list. Execute reads user info and the games
 * repository from earlier nodes and prepares the resource provider according to its concrete type.
 * It then splits games into active resource ids and locked game ids, looks for one hidden game at
 * the next unlock level, and passes all of it to Run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Linq.Extras;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.RemoteResourcesExtensions;
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using XLog;
using BRITEVEX.Shared.Common.Model;
using LoadController = BRITEVEX.Arena.Load.LoadController;

namespace BRITEVEX.Arena.Load.Extenders
{
    using GamesRepository = BRITEVEX.Games.API.Games.IGamesRepository;
    public class RunRemoteResourceManagerExtender : TaskResultNodeBase
    {
        private static XLog.Logger Log = LogManager.Default.GetLogger(nameof(RunRemoteResourceManagerExtender));
        private readonly RemoteResources.IRemoteResourceProvider<int, RemoteResource> _remoteResourceProvider;
        private readonly IRemoteResourceManager<int, RemoteResource> _remoteResourceManager;

        public RunRemoteResourceManagerExtender(RemoteResources.IRemoteResourceProvider<int, RemoteResource> remoteResourceProvider,
            IRemoteResourceManager<int, RemoteResource> remoteResourceManager)
        {
            _remoteResourceProvider = remoteResourceProvider;
            _remoteResourceManager = remoteResourceManager;
        }

        public override async Task Execute()
        {
            Log.Info("Execute start");
            var userInfoProvider = GetResult("UserInfo") as IUserInfoProvider;
            var gamesRepository = GetResult("GamesRepository") as GamesRepository;
            // Missing user info gives level 0, so the hidden game is searched for at unlock level
            // 1; the games repository has no such fallback.
            await RunRemoteResourceManager(userInfoProvider?.UserLevel ?? 0, gamesRepository);
        }
        
        private async Task<RemoteResourceManagerLoaded> RunRemoteResourceManager(int userLevel, GamesRepository gamesRepository)

        {
            // Only the two known provider types are prepared; any other implementation reaches Run
            // as it is.
            if (_remoteResourceProvider is RemoteResourceProvider)
                ((RemoteResourceProvider) _remoteResourceProvider).SetGames(gamesRepository.All);
            else if (_remoteResourceProvider is RemoteResourceProviderExperimental)
                await ((RemoteResourceProviderExperimental) _remoteResourceProvider).Initialize();

            var models =  gamesRepository.All.ToList();

            var activeGames = models.Select(r => r.ResourceId).Distinct().ToList();
            // Locked ids are game ids that appear as no game's ResourceId. Example: games (GameId
            // 1, ResourceId 1), (2, 1) and (3, 3) give active [1, 3] and locked [2].
            var lockedGameIds = models.Select(i => i.GameId).Except(activeGames).Distinct().ToList();
            
            // One bundle per distinct ResourceId.
            var activeBundleIds = models.Select(g => new RemoteResourceBundle<int, RemoteResource> { Id = g.ResourceId }).DistinctBy(r => r.Id).ToArray();
            // Takes the first game at userLevel + 1 whose ResourceId is in the locked list and
            // that needs no app update. If one is found, its ResourceId is removed from the locked
            // list and passed separately to Run; otherwise Run gets false and 0.
            var hiddenGame = gamesRepository
                .FindByUnlockLevel(userLevel + 1)
                .FirstOrDefault(g => lockedGameIds.Contains(g.ResourceId) && !g.AppUpdateRequired);
            if (hiddenGame != null)
                lockedGameIds.Remove(hiddenGame.ResourceId);

            Log.Info("Run RunRemoteResourceManager start");

            _remoteResourceManager.Run(activeBundleIds, activeGames, lockedGameIds, hiddenGame != null, hiddenGame != null ? hiddenGame.ResourceId : 0);
            
            Log.Info("Run RunRemoteResourceManager end");
            // Execute discards this value.
            return RemoteResourceManagerLoaded.None;
        }
    }
}
