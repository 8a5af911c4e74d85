/*
 * Fetches achievement details for a set of achievement ids from the achievements server, using the
 * shared request conveyor. GetAchievementsInfo builds the request fields, joining the ids and
 * adding user and session ids from the game session, and sends them as a form-urlencoded request
 * to the static GetAchievementsRpc address.
 */
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;

using Core.Http;

using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;

using BRITEVEX.Shared.API.Model.Achievements;
using BRITEVEX.Shared.Common.Model;

using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API
{
    public class AchievementsApi : IAchievementsApi
    {
        readonly GameSession _gameSession;
        readonly IRequestConveyor _requestConveyor;

        public AchievementsApi(GameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }
        
        public Task<AchievementInfoDto[]> GetAchievementsInfo(long[] ids)
        {
            // The builder is a lambda, so the session ids are read when the conveyor calls it, not
            // when this method is called. For ids {3, 7} the field is "3,7". An empty array gives
            // "", and null ids give a null field.
            Func<object> requestBuilder = () => new UniformRequest()
                .WithField("achievementIds", ids != null ? string.Join(",", ids) : null)
                .WithUserIdCamelCase(_gameSession.Session.UserId)
                .WithSessionIdCamelCase(_gameSession.Session.SessionId)
                .Fields;

            return _requestConveyor.MakeRequest<AchievementInfoDto[]>(GetAchievementsRpc, requestBuilder, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
        }

        protected static readonly RpcAddress GetAchievementsRpc = new RpcAddress(ServerCommunicator.Achievements, "achievementInfoList", RequestPlacement.Uri);
    }
}
