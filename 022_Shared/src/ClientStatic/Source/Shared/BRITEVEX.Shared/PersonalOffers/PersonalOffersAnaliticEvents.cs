/*
 * Builds analytics stream events for personal offers: impressions, the user accepting or
 * cancelling, and the outcome of creating a transaction. Each method copies fields from the offer
 * view model into string arguments for the matching ES factory method. The cost is formatted with
 * the invariant culture, so its decimal separator does not depend on the device locale.
 */
using System.Globalization;
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.PersonalOffers.API.Model;

namespace BRITEVEX.Shared.PersonalOffers
{
    public static class PersonalOffersEvents 
    {
        public static EventStreamEvent PoImpressionSuccess(PersonalOfferViewModel offer, bool isEnableCrossOut)
        {
            return ES.PoImpressionSuccessEvent(offer.OfferId, 
                offer.AssetId, 
                offer.Cost.ToString(CultureInfo.InvariantCulture), 
                offer.MobileProductId, 
                offer.CoinsAmount.ToString(),
                isEnableCrossOut.ToString());
        }

        public static EventStreamEvent PoImpressionUserCompletedAction(PersonalOfferViewModel offer)
        {
            // The third argument is "1" here and "0" in the cancel variant below; the last
            // argument is "0" in both.
            return ES.PoImpressionUserActionEvent(offer.OfferId, offer.AssetId, "1", offer.MobileProductId,
                offer.CoinsAmount.ToString(), "0");
        }

        public static EventStreamEvent PoImpressionUserCanceledAction(PersonalOfferViewModel offer)
        {
            return ES.PoImpressionUserActionEvent(offer.OfferId, offer.AssetId, "0", offer.MobileProductId,
                offer.CoinsAmount.ToString(), "0");
        }
        
        public static EventStreaming.EventStreamEvent PoCreateTransactionSuccess(PersonalOfferViewModel offer, long transactionId)
        {
            // The transaction id is sent as both the transaction id and the provider transaction
            // id, and the offer id goes in the promoCode field. The price has two decimals: a cost
            // of 4.5 is sent as "4.50".
            return ES.CreateTransactionResponseEvent(paymentProvider: "PersonalOffer", 
                                                    transactionId: transactionId.ToString(),
                                                    price: offer.Cost.ToString("F2", CultureInfo.InvariantCulture),
                                                    providerTransactionId: transactionId.ToString(),
                                                    receipt: string.Empty,
                                                    promoCode: offer.OfferId);
        }
        
        public static EventStreaming.EventStreamEvent PoCreateTransactionFailed(PersonalOfferViewModel offer, string reason)
        {
            // The offer's attribute id is sent as the failure reason, and the reason argument goes
            // into the error message.
            return ES.CreateTransactionFailedEvent(paymentProvider: "PersonalOffer", 
                                                    failReason: offer.AttributeId.ToString(),
                                                    price: offer.Cost.ToString("F2", CultureInfo.InvariantCulture),
                                                    errorMessage: reason,
                                                    receipt: string.Empty,
                                                    promoCode: offer.OfferId);
        }
    }
}
