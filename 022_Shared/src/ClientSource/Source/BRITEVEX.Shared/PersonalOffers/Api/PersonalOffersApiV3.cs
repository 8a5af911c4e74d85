/*
 * Switches the personal-offers API to version 3 by overriding the version prefix and the
 * active-offer path. The base constructor reads both, so its addresses pick them up. It also sends
 * the offer id in cancel and purchase requests, which the base version omits.
 */
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Messaging;
using BRITEVEX.Shared.Common.Model;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.PersonalOffers.Api
{
    public class PersonalOffersApiV3 : PersonalOffersApi
    {
        public PersonalOffersApiV3(GameSession gameSession, IRequestConveyor requestConveyor, IRenvatraMessagingService messagingService) : base(gameSession, requestConveyor, messagingService)
        {
        }

        /// <summary>
        /// Because the base constructor uses this value, the cancel, purchase and trigger paths and
        /// the message type all become "v3/...".
        /// </summary>
        protected override string GetApiVersion
        {
            get { return "v3"; }
        }

        /// <summary>
        /// The v3 path is plural ("v3/activeOffers"), unlike the base "v2/activeOffer".
        /// </summary>
        protected override string GetActiveOfferRpcMethod
        {
            get { return GetApiVersion + "/activeOffers"; }
        }

        public override Task<string> CancelTakeOrLeaveOffer(string offerId)
        {
            // The offerId is captured by the lambda and added as a field next to the user and
            // session ids.
            Func<object> request = () => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.Session.UserId)
                .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                .WithField("offerId", offerId)
                .Fields;

            return _requestConveyor.MakeRequest<string>(CancelTakeOrLeaveOfferRpc, request,
                new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// Same fields as the base purchase plus offerId; the reply is still parsed with long.Parse
        /// and fails on non-numeric text.
        /// </summary>
        public override async Task<long> Purchase(long attributeId, int transactionSourceType, string offerId)
        {
            Func<object> request = () => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.Session.UserId)
                .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                .WithField("attributeId", attributeId.ToString())
                .WithField("transactionSourceTypeId", transactionSourceType.ToString())
                .WithField("offerId", offerId)
                .Fields;

            return long.Parse(await _requestConveyor.MakeRequest<string>(PurchaseRpc, request,
                new RequestExecutionParams(true), null, "application/x-www-form-urlencoded"));
        }
    }
}
