/*
 * Creates games repositories through the injected factory and remembers the last one made in
 * Instance. Instance stays null until the first Create, and each later Create replaces it.
 */
using System.Collections.Generic;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Shared.Common.Model {
    public class GamesRepositoryCachedFactory : IGamesRepositoryCachedFactory {
        private readonly GamesRepository.Factory _factory;

        public GamesRepositoryCachedFactory(GamesRepository.Factory factory) {
            _factory = factory;
        }

        public IGamesRepository Create(Dictionary<string, MachineModel[]> machineModels, IFeatureProvider featureProvider, IUserInfoProvider userInfoProvider, LoginMode loginMode) {
            Instance = _factory.Invoke(machineModels, featureProvider, userInfoProvider, loginMode);
            return Instance;
        }

        public IGamesRepository Instance { get; private set; }
    }
}
