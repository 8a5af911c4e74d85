/*
 * Fetches the session user's active boosters from the infrastructure endpoint. GetBoosters builds
 * a request from the current session's user and session ids plus the requested booster types. It
 * sends the request through the ApiBase pipeline with silent retry turned on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Network;
using Core.Http;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Infra.Communicators;
using BRITEVEX.Shared.API.Model.Payments;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.API.Boosters
{
    public class BoostersApi : ApiBase
    {
        private readonly GameSession _gameSession;

        public BoostersApi(ApiRequestManager apiRequestManager, GameSession gameSession) : base(apiRequestManager)
        {
            _gameSession = gameSession;
        }

        public async Task<BoostersDto> GetBoosters(IEnumerable<BoosterTypes> boosters)
        {
            // The request object is built inside a lambda, so the session ids are read again on
            // every attempt, including retries.
            return await MakeRequest<BoostersDto>(GetBoostersRpc, () => new GetBoostersRequest
            {
                user_id = _gameSession.Session.UserId,
                session_id = _gameSession.Session.SessionId,
                
                skuIds = string.Join(",", boosters.Cast<int>())
            }, true).ConfigureAwait(false);
        }

        protected static readonly RpcAddress GetBoostersRpc = new RpcAddress(ServerCommunicator.Infrastructure, "goods/getActiveGoods.do", RequestPlacement.ParameterOrBody);
    }
}
