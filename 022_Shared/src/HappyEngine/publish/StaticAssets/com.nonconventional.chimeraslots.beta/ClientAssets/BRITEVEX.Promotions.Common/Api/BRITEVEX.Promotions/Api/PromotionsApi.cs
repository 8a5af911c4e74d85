/*
 * Fetches the currently active promotions through the request conveyor, sending the session id and
 * user id of the current game session to the promotions RPC address.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using Evtero.Common.Extensions;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Promotions.Api
{
    public class PromotionsApi : IPromotionsApi
    {
        protected static readonly RpcAddress PromotionsRpc =
            new RpcAddress(
                SYDENOR.Common.Dal.Communicators.ServerCommunicator.Promotions,
                string.Empty,
                RequestPlacement.Query);

        private readonly IGameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;

        public PromotionsApi(IGameSession gameSession, IRequestConveyor conveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = conveyor;
        }

        public async Task<IReadOnlyCollection<PromotionModel>> GetAllActivePromotions()
        {
            // Built as a delegate, so the session and user ids are read when the conveyor invokes
            // it, not when this method is called.
            Func<object> requestCreator = () =>
                new UniformRequest().WithSessionIdCamelCase(_gameSession.SessionId).WithUserIdCamelCase(_gameSession.UserId).Fields;

            // ConfigureAwait(false) lets the continuation run without returning to the captured
            // synchronization context.
            return await _requestConveyor.MakeRequest<Promotions.Model.Promotions>(PromotionsRpc,requestCreator,
                    new RequestExecutionParams(true))
                .ConfigureAwait(false);
        }
    }
}
