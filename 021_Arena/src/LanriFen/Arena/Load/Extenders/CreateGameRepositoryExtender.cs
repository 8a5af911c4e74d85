/*
 * Fetches the lobby and classic machines while embedded game resources register, then builds the
 * games repository from the machines, the user info and the login mode. The repository is
 * published under the GamesRepository result key, which the jackpot and favorites steps read. An
 * empty lobby list stops the load with a NoResponseException.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Games.API.Service;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using static SYDENOR.Common.Utils.TaskResultNode.TaskNodeResultKeyNames;

namespace BRITEVEX.Arena.Load.Extenders
{
    using LoginMode = BRITEVEX.Contracts.Session.LoginMode;
    using NoResponseException = global::ApiCommunication.Exceptions.NoResponseException;
    using static SYDENOR.Common.Utils.TaskResultNode.TaskNodeResultKeyNames;

    public class CreateGameRepositoryExtender : TaskResultNodeBase
    {
        private readonly IMachinesService _machinesService;
        private readonly IGameSession _gameSession;
        private readonly IGamesRepositoryCachedFactory _gamesRepositoryCachedFactory;
        private readonly IFeatureProvider _featureProvider;
        private readonly EmbeddedGamesAssetsMap _embeddedGamesAssetsMap;

        public CreateGameRepositoryExtender(IMachinesService machinesService,
            IGameSession gameSession,
            IGamesRepositoryCachedFactory gamesRepositoryCachedFactory,
            IFeatureProvider featureProvider,
            EmbeddedGamesAssetsMap embeddedGamesAssetsMap)
        {
            _machinesService = machinesService;
            _gameSession = gameSession;
            _gamesRepositoryCachedFactory = gamesRepositoryCachedFactory;
            _featureProvider = featureProvider;
            _embeddedGamesAssetsMap = embeddedGamesAssetsMap;
        }

        /// <summary>
        /// The factory runs on a thread-pool thread through Task.Run, so a heavy build does not
        /// hold the calling context. The as-cast gives null if the factory returns some other
        /// IGamesRepository type.
        /// </summary>
        private async Task<GamesRepository> CreateGamesRepository(
            Dictionary<string, MachineModel[]> machineModels,
            IUserInfoProvider userInfoProvider,
            LoginMode loginMode)
        {
            return await Task.Run(() =>
                    _gamesRepositoryCachedFactory.Create(machineModels, _featureProvider, userInfoProvider, loginMode)
                ) as GamesRepository;
        }

        private async Task<Dictionary<string, MachineModel[]>> GetMachines()
        {
            // The true argument is the only setting passed to the machine fetch.
            var param = new UpdateMachinesParams(true);

            // Registration starts here without being awaited, so it runs alongside the network
            // request below.
            var registerEmbeddedGamesTask =
                _embeddedGamesAssetsMap.RegisterEmbeddedGamesResources(EmbeddedGamesAssetsMap
                    .EmbeddedGamesResourceIdList);

            // The result is keyed by machine type, and only the "lobby" entry is checked below.
            var machines = await _machinesService.GetMachinesByTypes(new[] {"lobby", "classic"}, param);
            if (machines["lobby"].Length == 0)
            {
                // When this throws, the load stops before the registration task is awaited.
                throw new NoResponseException(@"No machines in lobby");
            }

            // await for re init embedded games because when we don't have internet
            // we use resources from embedded if they are present
            await registerEmbeddedGamesTask;

            return machines;
        }

        public override async Task Execute()
        {
            var machines = await GetMachines();
            // The user info must already have been set by an earlier step; the as-cast gives null
            // if it is missing or of another type.
            var userInfoProvider = GetResult(UserInfo) as IUserInfoProvider;

            var gamesRepository = await CreateGamesRepository(machines, userInfoProvider, _gameSession.LoginMode);
            // This is published under the GamesRepository key, where CreateJackpotExtender and
            // GetFavoriteGamesExtender read it.
            SetResult(GamesRepository, gamesRepository);
        }
    }
}
