/*
 * Calls the club service through the request conveyor. The info and payment-conversion calls send
 * camelCase session and user ids, taken from the game session. The tooltip configuration comes
 * from a separate config communicator, and its body carries only a minute-resolution UTC stamp.
 * Each body is built inside a local GetData delegate, so session values are read when the conveyor
 * invokes it, not when the method is entered.
 */
using Core;
using Core.Http;
using SYDENOR.Common.Network;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using System;
using System.Linq;
using System.Globalization;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using SYDENOR.Common.Dal;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;

namespace BRITEVEX.Shared.API
{
    public class SlotoClubApi : ISlotoClubApi
    {
        private static readonly RpcAddress SlotoClubRpc =
            new RpcAddress(ServerCommunicator.SlotoClub, "info", RequestPlacement.Forefront);

        private static readonly RpcAddress SlotoClubPaymentRpc =
            new RpcAddress(ServerCommunicator.SlotoClub, "triggers/payment/convert", RequestPlacement.Forefront);

        /// <summary>
        /// An empty path targets the config communicator's base address, and WithNoCache marks this
        /// address as not to be cached.
        /// </summary>
        private static readonly RpcAddress SlotoClubConfigRpc =
            new RpcAddress(ServerCommunicator.SlotoClubConfig, string.Empty, RequestPlacement.Forefront).WithNoCache();

        private readonly GameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;

        public SlotoClubApi(GameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }

        public async Task<SlotoClubDataDto> GetSlotoClubData()
        {
            // Builds only the two id fields; Fields hands the collected field set to the conveyor
            // as the body.
            object GetData() => new UniformRequest().WithSessionIdCamelCase(_gameSession.Session.SessionId).WithUserIdCamelCase(_gameSession.Session.UserId).Fields;

            return await _requestConveyor.MakeRequest<SlotoClubDataDto>(SlotoClubRpc, GetData, new RequestExecutionParams(true, true));
        }

        public Task<SlotoClubExchangeRateDto> GetSlotoClubExchangeRateData(double[] payments)
        {
            // Dollar amounts use the invariant culture, so 4.99 is sent as "4.99" under every
            // locale, never "4,99". A null payments array sends a null listOfDollars field rather
            // than an empty list.
            object GetData() => new UniformRequest()
                .WithSessionIdCamelCase(_gameSession.Session.SessionId)
                .WithUserIdCamelCase(_gameSession.Session.UserId)
                .WithField("listOfDollars", payments?.Select(v => v.ToString(CultureInfo.InvariantCulture)).ToArray())
                .Fields;
            
            // The conveyor's task is returned directly without awaiting.
            return _requestConveyor.MakeRequest<SlotoClubExchangeRateDto>(SlotoClubPaymentRpc, GetData, new RequestExecutionParams(true, true));
        }

        public async Task<SlotoClubTooltipConfigDto> GetTooltipConfigData()
        {
            // The rnd value is UTC time formatted as yyyyMMddHHmm, so it changes once per minute.
            // Calls within the same minute send an identical value.
            object GetData() => new UniformRequest().WithField("rnd", "{0:yyyyMMddHHmm}", DateTime.Now.ToUniversalTime()).Fields;

            return await _requestConveyor.MakeRequest<SlotoClubTooltipConfigDto>(SlotoClubConfigRpc, GetData, new RequestExecutionParams(true));
        }
    }
}
