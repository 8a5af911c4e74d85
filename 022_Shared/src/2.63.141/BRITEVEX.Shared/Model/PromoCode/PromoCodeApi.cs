/*
 * Lists and activates promo codes through the promocode communicator. Both calls send
 * underscore-style user_id and session_id fields from the current game session. The bodies are
 * built when the conveyor invokes GetData. Activation adds the code's id as a string and uses
 * POST.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.PromoCodes.API;
using BRITEVEX.PromoCodes.API.Dto;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.API.Model.Promocode
{
    public class PromoCodeApi : IPromoCodeApi
    {
        /// <summary>
        /// No HTTP method is passed here, so listing uses the RpcAddress default, while activation
        /// below is explicit POST.
        /// </summary>
        private static readonly RpcAddress GetPromocodeRpc = new RpcAddress(ServerCommunicator.Promocode, "v2/promocodes", RequestPlacement.Forefront);
        private static readonly RpcAddress ActivatePromocodeRpc = new RpcAddress(ServerCommunicator.Promocode, "v2/activatePromocode", RequestPlacement.Forefront, HttpMethod.Post);

        private readonly GameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;


        public PromoCodeApi(GameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }

        public async Task<PromoCodeResponse> GetPromoCodes()
        {
            object GetData() => new UniformRequest().WithUserIdUnderscore(_gameSession.Session.UserId).WithSessionIdUnderscore(_gameSession.Session.SessionId).Fields;

            // Passes false to RequestExecutionParams, unlike the true used by the club and UI
            // configuration calls.
            return await _requestConveyor.MakeRequest<PromoCodeResponse>(GetPromocodeRpc, GetData, new RequestExecutionParams(false)).ConfigureAwait(false);
        }

        public async Task<PromoCodeItem> ActivatePromoCode(long id)
        {
            object GetData() => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.Session.UserId)
                .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                .WithField("promocode_id", id.ToString())
                .Fields;

            return await _requestConveyor.MakeRequest<PromoCodeItem>(ActivatePromocodeRpc, GetData, new RequestExecutionParams(false)).ConfigureAwait(false);
        }
    }
}
