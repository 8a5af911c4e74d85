/*
 * Sends personal offer calls to the server through the request conveyor and subscribes to pushed
 * active-offer messages. Each request builds a form-urlencoded body holding the user id and
 * session id of the current game session, and purchase also adds the attribute id. Each call asks
 * for a session via RequestExecutionParams. The caller picks the response type: the service uses
 * PersonalOffersFaceliftDto for offers, a string for cancel, and a long parsed from a string for
 * purchase. The messaging subscription returns a token that the caller disposes to stop getting
 * messages.
 */
using System;
using System.Threading.Tasks;

using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;

using Core.Http;

using Messaging;

using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;

using BRITEVEX.Messaging;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.PersonalOffersCommon;

namespace BRITEVEX.Shared.PersonalOffersFacelift.Api
{
    public class PersonalOffersFaceliftApi : IPersonalOffersApi
    {
        /// <summary>
        /// Every RPC address in this class goes through this one communicator, including the
        /// trigger address built for each call.
        /// </summary>
        private static readonly ServerCommunicator ServerCommunicator = ServerCommunicator.PersonalOffers;

        /// <summary>
        /// Message type the messenger matches on for pushes about the active offer.
        /// </summary>
        private const string ActiveOfferChangedMessageType = "v2/offers.activeOffer";

        private readonly GameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;
        private readonly IRenvatraMessagingService _messagingService;

        /// <summary>
        /// The fixed endpoints are created once and shared by every instance, because their paths
        /// do not depend on the call.
        /// </summary>
        private static readonly RpcAddress GetPersonalOfferRpc = new RpcAddress(
            ServerCommunicator, "v2/activeOffer", RequestPlacement.Uri, HttpMethod.GET);

        private static readonly RpcAddress CancelTakeOrLeaveOfferRpc = new RpcAddress(
            ServerCommunicator, "v2/cancelTakeOrLeaveOffer", RequestPlacement.Uri, HttpMethod.POST);

        private static readonly RpcAddress PurchaseRpc = new RpcAddress(
            ServerCommunicator, "v2/purchase", RequestPlacement.Uri, HttpMethod.POST);

        public PersonalOffersFaceliftApi(GameSession gameSession, IRequestConveyor requestConveyor, IRenvatraMessagingService messagingService)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
            _messagingService = messagingService;
        }

        public Task<T> GetPersonalOffer<T>() where T : class
        {
            var factory = CreatePersonalOfferRequest(_gameSession);

            return _requestConveyor.MakeRequest<T>(GetPersonalOfferRpc,
                factory, new RequestExecutionParams(needSession: true),
                contentType: "application/x-www-form-urlencoded");
        }

        public Task<string> CancelTakeOrLeaveOffer()
        {
            var factory = CreatePersonalOfferRequest(_gameSession);

            return _requestConveyor.MakeRequest<string>(CancelTakeOrLeaveOfferRpc,
                factory, new RequestExecutionParams(needSession: true),
                contentType: "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// The server returns the purchase result as text and long.Parse turns it into a number, so
        /// "12345" becomes 12345. A response that is not numeric makes long.Parse throw a
        /// FormatException.
        /// </summary>
        public async Task<long> Purchase(long attributeId)
        {
            var factory = CreatePurchasePersonalOfferRequest(_gameSession, attributeId);

            var response = await _requestConveyor.MakeRequest<string>(PurchaseRpc,
                factory, new RequestExecutionParams(needSession: true),
                contentType: "application/x-www-form-urlencoded");

            return long.Parse(response);
        }

        public Task<T> Trigger<T>(int triggerId) where T : class
        {
            // This address is built on each call because the trigger id is part of the path:
            // trigger id 3 gives "v2/trigger/3".
            var rpc = new RpcAddress(ServerCommunicator, $"v2/trigger/{triggerId}", RequestPlacement.Uri, HttpMethod.POST);
            var factory = CreatePersonalOfferRequest(_gameSession);

            return _requestConveyor.MakeRequest<T>(rpc,
                factory, new RequestExecutionParams(needSession: true),
                contentType: "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// Returns a delegate instead of the fields, so the user id and session id are read from
        /// the session each time the delegate is invoked, not when the request is set up.
        /// </summary>
        private static Func<object> CreatePersonalOfferRequest(GameSession session)
        {
            return () => new UniformRequest()
                .WithUserIdUnderscore(session.Session.UserId)
                .WithSessionIdUnderscore(session.Session.SessionId)
                .Fields;
        }

        /// <summary>
        /// Same body as the plain request, plus attributeId written as a decimal string.
        /// </summary>
        private static Func<object> CreatePurchasePersonalOfferRequest(GameSession session, long attributeId)
        {
            return () => new UniformRequest()
                .WithUserIdUnderscore(session.Session.UserId)
                .WithSessionIdUnderscore(session.Session.SessionId)
                .WithField("attributeId", attributeId.ToString())
                .Fields;
        }

        /// <summary>
        /// Subscribes to the active offer changed message.
        /// </summary>
        public async Task<IDisposable> SubscribeActiveOfferChangedMessage<T>(Func<T, Task> handler)
        {
            // The wrapper passes only the message Payload to the handler. The awaited result is
            // the subscription token, which the service keeps and disposes.
            return await _messagingService.Messenger
                .Subscribe<T>(ActiveOfferChangedMessageType,
                    message => handler(message.Payload));
        }
    }
}
