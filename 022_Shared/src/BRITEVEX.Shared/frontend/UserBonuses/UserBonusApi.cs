/*
 * Sends the three bonus frontend calls through a request conveyor, over a communicator built once
 * in the constructor. Each call builds a delegate that writes the session's user id and session
 * id, plus the bonus ids where needed, into a UniformRequest. The session values are read when the
 * conveyor invokes the delegate, not when the method is called. Replies come back typed as the
 * DTOs named in IUserBonusApi.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Contracts.Api;
using BRITEVEX.Contracts.Session;
using BRITEVEX.UserBonuses.API.Frontend.Dto;

namespace BRITEVEX.UserBonuses.API.Frontend
{
    public class UserBonusApi: IUserBonusApi
    {
        private readonly RpcAddress _getBonusesRpc;
        private readonly RpcAddress _collectBonusesRpc;
        private readonly RpcAddress _batchCollectBonusesRpc;

        private readonly IGameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;
        private readonly IServerCommunicator _communicator;

        public UserBonusApi(IGameSession gameSession, IRequestConveyor requestConveyor, IServerCommunicatorBuilder serverCommunicatorBuilder)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
            // The communicator's base path is named by the key
            // stage_data:bonus_frontend_server_path, and all three RPC addresses below share it.
            _communicator = serverCommunicatorBuilder.Build("stage_data:bonus_frontend_server_path", ServerCommunicatorType.Simple);
            // Only the list call sets GET explicitly; the two collect calls leave the method to
            // RpcAddress's default.
            _getBonusesRpc = new RpcAddress(_communicator, "v3/bonus", RequestPlacement.Body, HttpMethod.GET);
            _collectBonusesRpc = new RpcAddress(_communicator, "v3/bonus/collect", RequestPlacement.Body);
            _batchCollectBonusesRpc = new RpcAddress(_communicator, "v3/bonus/batch-collect", RequestPlacement.Body);
        }
        public async Task<CollectUserBonusResponseDto> CollectBonus(string bonusId)
        {
            var func = new System.Func<object>(() => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdCamelCase(_gameSession.SessionId)
                .WithField("bonusId", bonusId)
                .Fields);

            return await _requestConveyor.MakeRequest<CollectUserBonusResponseDto>(_collectBonusesRpc, func, new RequestExecutionParams(), contentType: RequestContentType.Encoded).ConfigureAwait(false);
        }

        public async Task<UserBonusDto[]> GetUserBonuses()
        {
            var func = new System.Func<object>(() => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdCamelCase(_gameSession.SessionId)
                .Fields);

            // Unlike the two collect calls, this one passes true to RequestExecutionParams.
            return await _requestConveyor.MakeRequest<UserBonusDto[]>(_getBonusesRpc, func, new RequestExecutionParams(true), contentType: RequestContentType.Encoded).ConfigureAwait(false);
        }

        public async Task<BatchCollectUserBonusResponseDto> BatchCollect(string[] bonusId)
        {
            // The whole array goes out under the single field bonusId, the same name CollectBonus
            // uses for one id.
            var func = new System.Func<object>(() => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdCamelCase(_gameSession.SessionId)
                .WithField("bonusId", bonusId)
                .Fields);

            return await _requestConveyor.MakeRequest<BatchCollectUserBonusResponseDto>(_batchCollectBonusesRpc, func, new RequestExecutionParams(), contentType: RequestContentType.Encoded).ConfigureAwait(false);
        }
    }
}
