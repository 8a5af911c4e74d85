using System.Threading.Tasks;
using Newtonsoft.Json;
using BRITEVEX.Shared.API.Model.GameNRE;
using NreGameFeaturesInfo = BRITEVEX.GameNRE.Model.NreGameFeaturesInfo;

namespace BRITEVEX.Shared.API
{
    public partial class NreGameApi
    {
        // The action's name is our reading (no file of the first commit names the request): a bet action of the machines'
        // plugin, as the mini game win's is, answered with the machine's feature list.
        private const string GetGameFeaturesAction = "GET_GAME_FEATURES";

        /// <summary>The machine's feature list as the server keeps it now (GameFeatureRequestor: the higher max bet's features).</summary>
        public async Task<NreGameFeaturesInfo> UpdateMachineFeatures(int gameSubTypeId)
        {
            var dto = new NreRequestObject()
            {
                gameTypeId = 0,
                gameSubTypeId = gameSubTypeId,
                sessionInfo = new SessionInfo(_gameSession.Session)
            };

            object GetRequest() => new ProcessBetActionRequest()
            {
                client_request = JsonConvert.SerializeObject(dto),
                session_id = _gameSession.Session.SessionId,
                user_id = _gameSession.Session.UserId,
                action = GetGameFeaturesAction
            };

            return await MakeRequest<NreGameFeaturesInfo>(ProcessBetRpc, GetRequest).ConfigureAwait(false);
        }
    }
}
