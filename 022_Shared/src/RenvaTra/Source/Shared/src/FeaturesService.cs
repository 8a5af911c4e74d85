/*
 * Asks the lobby API which of the given game features are available and returns them as
 * GameFeature values.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;

namespace BRITEVEX.Shared
{
    public class FeaturesService : IFeaturesService
    {
        private readonly ILobbyApi _lobbyApi;
        private readonly IExecutionStrategies _executionStrategies;

        public FeaturesService(ILobbyApi lobbyApi, IExecutionStrategies executionStrategies)
        {
            _lobbyApi = lobbyApi;
            _executionStrategies = executionStrategies;
        }

        public async Task<GameFeature[]> GetFeatures(System.Collections.Generic.IEnumerable<GameFeature> features)
        {
            // If the call throws an exception that the strategy counts as recoverable, the result
            // is an empty FeatureDto array, so the method returns an empty array instead of
            // failing. Each returned featureId is cast straight to GameFeature, and
            // ConfigureAwait(false) means the mapping may run off the caller's context.
            return (await Exec.AsyncBlock(() => _lobbyApi.GetFeatures(features))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, Array<FeatureDto>.Empty))
                .Build()
                .ConfigureAwait(false))
                .Select(x => (GameFeature) x.featureId)
                .ToArray();
        }
    }
}
