/*
 * Wraps the raffle server endpoints and the raffle push messages. Each query method builds a
 * deferred parameter factory that carries the current user id and session id from GameSession. It
 * hands that factory, with a fixed RpcAddress, to the request conveyor, which returns the typed
 * result task. SubscribeMessage instead maps a Message value to a WebSocket topic name and
 * registers the caller's handler with the messaging service. The class holds no state of its own
 * beyond the injected services.
 */
namespace BRITEVEX.Shared.Raffles.API
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using global::ApiCommunication.API.Infra.Communicators;
    using global::ApiCommunication.API.Infra.Conveyor;
    using global::ApiCommunication.Network;
    using SYDENOR.Common.Dal.Communicators;
    using SYDENOR.Common.Dal.Model.UniformRequest;
    using Bonuses.API.Models.Raffles;
    using Common.Model;
    using Core.Utils;
    using Messaging;
    using Model.Dto;
    using IRenvatraMessagingService = global::BRITEVEX.Messaging.IRenvatraMessagingService;

    public class RafflesApi : IRafflesApi
    {
        public enum ErrorCode : long
        {
            FeatureDisabled = -105
        }

        /// <summary>
        /// These are endpoint paths on the Raffles communicator. GetPurchaseRewards uses
        /// "purchase", GetRafflesResult uses "draw/statistics" and GetDrawResults uses
        /// "draw/results".
        /// </summary>
        private static readonly RpcAddress GetRaffleRpc = new RpcAddress(ServerCommunicator.Raffles, "raffle");
        private static readonly RpcAddress GetRafflesRpc = new RpcAddress(ServerCommunicator.Raffles, "raffles");
        private static readonly RpcAddress GetWinHistoryRpc = new RpcAddress(ServerCommunicator.Raffles, "win-history/state");
        private static readonly RpcAddress GetRewardPaymentRpc = new RpcAddress(ServerCommunicator.Raffles, "purchase");
        private static readonly RpcAddress GetRewardOfferRpc = new RpcAddress(ServerCommunicator.Raffles, "offer");
        private static readonly RpcAddress GetDrawResultsRpc = new RpcAddress(ServerCommunicator.Raffles, "draw/results");
        private static readonly RpcAddress GetRafflesResultRpc = new RpcAddress(ServerCommunicator.Raffles, "draw/statistics");
        /// <summary>
        /// Only these two Message values can be subscribed; any other value makes the dictionary
        /// lookup in SubscribeMessage throw KeyNotFoundException before anything is registered.
        /// </summary>
        private static readonly Dictionary<Message, string> WebSocketMessages = new Dictionary<Message, string>
        {
            {Message.GotTickets, "raffles.tickets"},
            {Message.WinRaffle, "raffles.win"},
        };

        private readonly GameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;
        private readonly IRenvatraMessagingService _messagingService;

        public RafflesApi(GameSession gameSession, IRequestConveyor requestConveyor, IRenvatraMessagingService messagingService)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
            _messagingService = messagingService;
        }

        public Task<RaffleShortInfoDto> GetRafflesShortInfo()
        {
            // The conveyor runs this lambda, not this method, so the user id and session id are
            // read from GameSession when the conveyor invokes the factory rather than when
            // GetRafflesShortInfo is called.
            Func<object> makeRequestParams = () => new UniformRequest()
                                                .WithUserIdUnderscore(_gameSession.Session.UserId)
                                                .WithSessionIdUnderscore(_gameSession.Session.SessionId).Fields;
            return _requestConveyor.MakeRequest<RaffleShortInfoDto>(GetRaffleRpc, makeRequestParams);
        }

        public Task<List<RaffleInfoDto>> GetRaffles()
        {
            Func<object> makeRequestParams = () => new UniformRequest()
                                                .WithUserIdUnderscore(_gameSession.Session.UserId)
                                                .WithSessionIdUnderscore(_gameSession.Session.SessionId).Fields;
            return _requestConveyor.MakeRequest<List<RaffleInfoDto>>(GetRafflesRpc, makeRequestParams);
        }

        public Task<WinHistoryDto> GetWinHistory()
        {
            Func<object> makeRequestParams = () => new UniformRequest()
                                                .WithUserIdUnderscore(_gameSession.Session.UserId)
                                                .WithSessionIdUnderscore(_gameSession.Session.SessionId).Fields;
            return _requestConveyor.MakeRequest<WinHistoryDto>(GetWinHistoryRpc, makeRequestParams);
        }

        public Task<List<OfferInfoDto>> GetOffers()
        {
            Func<object> makeRequestParams = () => new UniformRequest()
                                                .WithUserIdUnderscore(_gameSession.Session.UserId)
                                                .WithSessionIdUnderscore(_gameSession.Session.SessionId).Fields;
            return _requestConveyor.MakeRequest<List<OfferInfoDto>>(GetRewardOfferRpc, makeRequestParams);
        }

        public Task<List<PurchaseRewardDto>> GetPurchaseRewards(double[] prices)
        {
            Func<object> makeRequestParams = () => new UniformRequest()
                                                .WithUserIdUnderscore(_gameSession.Session.UserId)
                                                .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                                                .WithField("prices", prices?.Select(v => v.ToString(CultureInfo.InvariantCulture)).ToArray())
                                                .Fields;
            return _requestConveyor.MakeRequest<List<PurchaseRewardDto>>(GetRewardPaymentRpc, makeRequestParams);
        }

        public Task<RaffleResultsDto> GetRafflesResult()
        {
            Func<object> makeRequestParams = () => new UniformRequest()
                                                .WithUserIdUnderscore(_gameSession.Session.UserId)
                                                .WithSessionIdUnderscore(_gameSession.Session.SessionId).Fields;
            return _requestConveyor.MakeRequest<RaffleResultsDto>(GetRafflesResultRpc, makeRequestParams);
        }

        public async Task<IDisposable> SubscribeMessage<T>(Message message, Action<T> handler)
        {
            var name = WebSocketMessages[message];
            // The adapter unwraps the envelope's Payload for the caller and reports a completed
            // true result. The handler runs synchronously inside the callback, so an exception it
            // throws reaches the messenger rather than a returned task. The IDisposable returned
            // here is the one Subscribe gives back.
            return await _messagingService.Messenger.Subscribe<T>(m =>
            {
                handler(m.Payload);
                return Task.FromResult(true);
            }, name);
        }

        public Task<List<DrawResultDto>> GetDrawResults()
        {
            Func<object> makeRequestParams = () => new UniformRequest()
                                                .WithUserIdUnderscore(_gameSession.Session.UserId)
                                                .WithSessionIdUnderscore(_gameSession.Session.SessionId).Fields;
            return _requestConveyor.MakeRequest<List<DrawResultDto>>(GetDrawResultsRpc, makeRequestParams);
        }
    }
}
