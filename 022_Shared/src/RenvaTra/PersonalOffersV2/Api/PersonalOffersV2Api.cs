/*
 * Sends personal-offer requests to the server and subscribes to active-offer change messages. Each
 * call builds a deferred form-encoded body from the game session's user and session ids. It hands
 * that body, with a fixed or per-call RPC address, to the request conveyor, which sends it
 * automatically. Purchase adds an attribute id to the body and turns the string reply into a
 * number. The subscription passes only each message's payload to the caller's handler.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.PersonalOffersV2.Model;
using BRITEVEX.Tournamania.API.Model;
using BRITEVEX.Messaging;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Payments.API.Model;
using ApiCommunication.API.Infra.Conveyor;
using Messaging;
using SM.API.Contract.Common.Dto.Offers;
using SYDENOR.Common.Dal.Communicators;
using ApiCommunication.Network;

namespace BRITEVEX.Shared.PersonalOffersV2.Api
{
	public class PersonalOffersV2Api : IPersonalOffersV2Api
	{
		private const string ActiveOfferChangedMessageType = "offers.activeOffer";

		private static readonly ServerCommunicator ServerCommunicator = ServerCommunicator.PersonalOffers;
		/// <summary>
		/// These addresses are shared by every call; only Trigger builds its address per call.
		/// </summary>
		private static readonly RpcAddress GetPersonalOfferRpc =
			new RpcAddress(ServerCommunicator, "activeOffer", Core.Http.RequestPlacement.Body, Core.Http.HttpMethod.Get);
		private static readonly RpcAddress CancelTakeOrLeaveOfferRpc =
			new RpcAddress(ServerCommunicator, "cancelTakeOrLeaveOffer", Core.Http.RequestPlacement.Body, Core.Http.HttpMethod.Post);
		private static readonly RpcAddress PurchaseRpc =
			new RpcAddress(ServerCommunicator, "purchase", Core.Http.RequestPlacement.Body, Core.Http.HttpMethod.Post);

		private readonly GameSession _gameSession;
		private readonly IRequestConveyor _requestConveyor;
		private readonly IRenvatraMessagingService _messagingService;

		public PersonalOffersV2Api(GameSession gameSession, IRequestConveyor requestConveyor, IRenvatraMessagingService messagingService)
		{
			_gameSession = gameSession;
			_requestConveyor = requestConveyor;
			_messagingService = messagingService;
		}

		public Task<PersonalOfferV2> GetPersonalOffer()
		{
			var request = CreatePersonalOfferRequest(_gameSession);
			return _requestConveyor.MakeRequest<PersonalOfferV2>(
				request: GetPersonalOfferRpc,
				E: request,
				requestParams: new RequestExecutionParams(autoSendRequest: true), contentType: "application/x-www-form-urlencoded");
		}

		public Task<string> CancelTakeOrLeaveOffer()
		{
			var request = CreatePersonalOfferRequest(_gameSession);
			return _requestConveyor.MakeRequest<string>(
				request: CancelTakeOrLeaveOfferRpc,
				E: request,
				requestParams: new RequestExecutionParams(autoSendRequest: true), contentType: "application/x-www-form-urlencoded");
		}

		public async Task<long> Purchase(int attributeId)
		{
			var request = CreatePurchasePersonalOfferRequest(_gameSession, attributeId);
			// The reply arrives as a string and is parsed to a long. A reply that is not a whole
			// number within long's range makes long.Parse throw, and that exception faults the
			// returned task.
			return long.Parse(await _requestConveyor.MakeRequest<string>(
				request: PurchaseRpc,
				E: request,
				requestParams: new RequestExecutionParams(autoSendRequest: true), contentType: "application/x-www-form-urlencoded"));
		}

		public Task<PersonalOfferV2> Trigger(int triggerId)
		{
			// The trigger id is part of the path, so the address is made per call; for triggerId 7
			// the path is trigger/7.
			var uri = new RpcAddress(ServerCommunicator, $@"trigger/{triggerId}", Core.Http.RequestPlacement.Body, Core.Http.HttpMethod.Post);
			var request = CreatePersonalOfferRequest(_gameSession);
			return _requestConveyor.MakeRequest<PersonalOfferV2>(
				request: uri,
				E: request,
				requestParams: new RequestExecutionParams(autoSendRequest: true), contentType: "application/x-www-form-urlencoded");
		}

		/// <summary>
		/// Returns a factory rather than the fields, so the user and session ids are read from the
		/// session whenever the factory is invoked, not when it is created.
		/// </summary>
		private static Func<object> CreatePersonalOfferRequest(GameSession session)
		{
			return () => new UniformRequest()
			.WithUserIdUnderscore(session.Session.UserId)
			.WithSessionIdUnderscore(session.Session.SessionId)
			.Fields;
		}

		/// <summary>
		/// Builds the same body as CreatePersonalOfferRequest plus an attributeId field holding the
		/// id's decimal text, so 42 becomes "42".
		/// </summary>
		private static Func<object> CreatePurchasePersonalOfferRequest(GameSession session, int attributeId)
		{
			return () => new UniformRequest()
			.WithUserIdUnderscore(session.Session.UserId)
			.WithSessionIdUnderscore(session.Session.SessionId)
			.WithField("attributeId", attributeId.ToString())
			.Fields;
		}

		public async Task<IDisposable> SubscribeActiveOfferChangedMessage(Func<PersonalOfferV2, Task> handler)
		{
			// The handler receives only the message payload, and the handle returned by the
			// messenger is passed back unchanged to the caller.
			return await _messagingService.Messenger.Subscribe<PersonalOfferV2>(
				ActiveOfferChangedMessageType,
				message => handler(message.Payload));
		}
	}
}
