/*
 * Fetches the coin balance from the user score service through the request conveyor. It builds an
 * RPC address from a configured path key, with the "coins" method placed in the body. It then
 * sends form-encoded fields built from the current session's user and session IDs. The response is
 * parsed through UserBalanceInfoDto's converter.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Contracts.Api;
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.Shared.UserScore.Api
{
    public class UserScoreApi : IUserScoreApi
    {
        private readonly IGameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;
        private readonly IServerCommunicatorBuilder _communicatorBuilder;

        public UserScoreApi(IGameSession gameSession, IRequestConveyor requestConveyor, IServerCommunicatorBuilder communicatorBuilder)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
            _communicatorBuilder = communicatorBuilder;
        }

        public async Task<Dto.UserBalanceInfoDto> GetUserBalance()
        {
            var rpcAddress = new RpcAddress(_communicatorBuilder.Build("stage_data:user_score_service_path", ServerCommunicatorType.Common), "coins", RequestPlacement.Body);

            // This factory runs whenever the conveyor invokes it, so it reads UserId and SessionId
            // at that moment, not when GetUserBalance starts.
            Func<object> getRequest = () => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .Fields;
            
            // The call is marked as a long-time request. ConfigureAwait(false) lets the
            // continuation run off the caller's synchronisation context.
            var result = await _requestConveyor.MakeRequest<Dto.UserBalanceInfoDto>(
                rpcAddress,
                getRequest,
                new RequestExecutionParams(IsLongTimeRequest:true),
                contentType: "application/x-www-form-urlencoded"
            ).ConfigureAwait(false);
            return result;
        }
    }
}
