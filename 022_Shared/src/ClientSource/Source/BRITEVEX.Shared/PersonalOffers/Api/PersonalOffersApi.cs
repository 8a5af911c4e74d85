/*
 * Calls the personal-offers server and subscribes to its push messages. Method paths are prefixed
 * by a virtual API version ("v2" here), and the RPC addresses are built once in the constructor
 * from that version. Each request passes the conveyor a delegate that builds form fields with the
 * session's user and session ids. Subclasses can change the version, the paths and the cancel and
 * purchase payloads.
 */
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Communicators;
using BRITEVEX.Messaging;
using BRITEVEX.Shared.Common.Model;
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.PersonalOffers.Model.Dto;
using SYDENOR.Common.Dal.Model.UniformRequest;
using ApiCommunication.API.Infra.Conveyor;
using HttpMethod = Core.Http.HttpMethod;
using Messaging;

namespace BRITEVEX.Shared.PersonalOffers.Api
{
    public class PersonalOffersApi : IPersonalOffersApi
    {
        private const string CheckActiveOfferMessageType = "offers.checkOffer";
        /// <summary>
        /// Built in the constructor, not inline, because it depends on the virtual GetApiVersion. A
        /// subclass override therefore also changes the message type, e.g. "v3/offers.activeOffer".
        /// </summary>
        private readonly string ActiveOfferChangedMessageType;

        protected readonly IRequestConveyor _requestConveyor;
        private readonly IRenvatraMessagingService _messagingService;
        protected readonly GameSession _gameSession;

        /// <summary>
        /// Every address built by this class, including the per-call trigger addresses, uses this
        /// one communicator.
        /// </summary>
        private readonly ServerCommunicator ServerCommunicator = ServerCommunicator.PersonalOffers;

        protected virtual string GetApiVersion
        {
            get { return "v2"; }
        }

        /// <summary>
        /// Read once by the constructor, so an override must return a value that does not depend on
        /// subclass fields set later.
        /// </summary>
        protected virtual string GetActiveOfferRpcMethod
        {
            get { return GetApiVersion + "/activeOffer"; }
        }

        /// <summary>
        /// These addresses are fixed at construction; GetPersonalOffer uses GET and cancel and
        /// purchase use POST, all with the request in the body.
        /// </summary>
        private readonly RpcAddress GetPersonalOfferRpc;
        protected readonly RpcAddress CancelTakeOrLeaveOfferRpc;
        protected readonly RpcAddress PurchaseRpc;

        public PersonalOffersApi(GameSession gameSession, IRequestConveyor requestConveyor,
            IRenvatraMessagingService messagingService)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
            _messagingService = messagingService;
            ActiveOfferChangedMessageType = GetApiVersion + "/offers.activeOffer";

            GetPersonalOfferRpc = new RpcAddress(ServerCommunicator, GetActiveOfferRpcMethod,
                Core.Http.RequestPlacement.Body, HttpMethod.Get);
            CancelTakeOrLeaveOfferRpc = new RpcAddress(ServerCommunicator, GetApiVersion + "/cancelTakeOrLeaveOffer",
                Core.Http.RequestPlacement.Body, HttpMethod.Post);
            PurchaseRpc = new RpcAddress(ServerCommunicator, GetApiVersion + "/purchase", Core.Http.RequestPlacement.Body,
                HttpMethod.Post);
        }

        /// <summary>
        /// The result type T is chosen by the caller and parsed by the conveyor; the request
        /// carries only the user and session ids.
        /// </summary>
        public Task<T> GetPersonalOffer<T>() where T : class
        {
            var createRequest = CreatePersonalOfferRequest(_gameSession);
            return _requestConveyor.MakeRequest<T>(GetPersonalOfferRpc, createRequest,
                new RequestExecutionParams(true),
                null, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// In this version the request contains only user and session ids; the offerId argument is
        /// not added to it.
        /// </summary>
        public virtual Task<string> CancelTakeOrLeaveOffer(string offerId)
        {
            var createRequest = CreatePersonalOfferRequest(_gameSession);
            return _requestConveyor.MakeRequest<string>(CancelTakeOrLeaveOfferRpc, createRequest,
                new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// The server reply is parsed with long.Parse, so a non-numeric reply makes the returned
        /// task fail with a FormatException.
        /// </summary>
        public virtual async Task<long> Purchase(long attributeId, int transactionSourceType, string offerId)
        {
            var createRequest = CreatePurchasePersonalOfferRequest(_gameSession, attributeId, transactionSourceType);
            return long.Parse(await _requestConveyor.MakeRequest<string>(PurchaseRpc, createRequest,
                new RequestExecutionParams(true), null, "application/x-www-form-urlencoded"));
        }

        /// <summary>
        /// A new address is built per call because the trigger id is part of the path: triggerId 7
        /// gives "v2/trigger/7".
        /// </summary>
        public Task<T> Trigger<T>(int triggerId) where T : class
        {
            var personalOfferTriggerRpc =
                new RpcAddress(ServerCommunicator, string.Format("{0}/trigger/{1}", GetApiVersion, triggerId),
                    Core.Http.RequestPlacement.Body, HttpMethod.Post);
            var createRequestModel = CreatePersonalOfferRequest(_gameSession);
            return _requestConveyor.MakeRequest<T>(personalOfferTriggerRpc, createRequestModel,
                new RequestExecutionParams(true),
                null, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// The template id is appended as is: "abc" gives "v2/triggerInstantOffer/abc", and a null
        /// id gives a path ending in "/".
        /// </summary>
        public Task<PersonalOffersDto> TriggerByTemplateId(string templateId)
        {
            var personalOfferTriggerRpc =
                new RpcAddress(ServerCommunicator, GetApiVersion + "/triggerInstantOffer/" + templateId,
                    Core.Http.RequestPlacement.Body, HttpMethod.Post);
            Func<object> createRequestModel = CreatePersonalOfferRequest(_gameSession);
            return _requestConveyor.MakeRequest<PersonalOffersDto>(personalOfferTriggerRpc, createRequestModel,
                new RequestExecutionParams(true),
                null, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// The delegate reads session.Session each time it runs, so it sends the ids current at
        /// that moment, not those at creation.
        /// </summary>
        private static Func<object> CreatePersonalOfferRequest(GameSession session)
        {
            return () => new UniformRequest()
                .WithUserIdUnderscore(session.Session.UserId)
                .WithSessionIdUnderscore(session.Session.SessionId)
                .Fields;
        }

        private static Func<object> CreatePurchasePersonalOfferRequest(GameSession session, long attributeId,
            int transactionSourceType)
        {
            return () => new UniformRequest()
                .WithUserIdUnderscore(session.Session.UserId)
                .WithSessionIdUnderscore(session.Session.SessionId)
                .WithField("attributeId", attributeId.ToString())
                .WithField("transactionSourceTypeId", transactionSourceType.ToString())
                .Fields;
        }

        /// <summary>
        /// The handler receives only the message payload; disposing the returned object ends the
        /// subscription.
        /// </summary>
        public async Task<IDisposable> SubscribeActiveOfferChangedMessage<T>(Func<T, Task> handler)
        {
            return await _messagingService.Messenger.Subscribe<T>(ActiveOfferChangedMessageType,
                message => handler.Invoke(message.Payload));
        }

        /// <summary>
        /// The message body is ignored; the handler is only notified that a check was requested.
        /// </summary>
        public async Task<IDisposable> SubscribeCheckActiveOfferMessage(Func<Task> handler)
        {
            return await _messagingService.Messenger.Subscribe<dynamic>(CheckActiveOfferMessageType,
                message => handler.Invoke());
        }
    }
}
