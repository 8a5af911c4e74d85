/*
 * Sends personal-offer analytics events. Every event is wrapped with the "transaction" funnel
 * through one private helper. Most methods log one event; LogUserCompletedAction also logs a
 * payment tracking event for the same offer.
 */
using BRITEVEX.Analytics;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.PersonalOffers.API.Model;
using EventStreaming;
using BRITEVEX.Payments.API.Analytics;
using System.Globalization;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.PersonalOffers.Analytics
{
    public class PersonalOffersAnalytics
    {
        private readonly RenvatraAnalytics _analytics;
        private readonly IApplicationStateHolder _applicationStateHolder;

        public PersonalOffersAnalytics(
            RenvatraAnalytics analytics,
            IApplicationStateHolder applicationStateHolder)
        {
            _analytics = analytics;
            _applicationStateHolder = applicationStateHolder;
        }

        /// <summary>
        /// Every public method goes through here, so changing the funnel name affects every event
        /// this class sends.
        /// </summary>
        private void LogEvent(EventStreamEvent e)
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(e)
                .ApplyFunnel("transaction")
                .Build());
        }

        public void LogDealButtonClicked(string offerId)
        {
            LogEvent(ES.DealClickedEvent(offerId));
        }

        public void LogUserBuyAction(BuyActionSource buyActionSource)
        {
            // The application state is read at logging time, not stored, so the event reflects the
            // state when the buy action happens.
            LogEvent(BuyActionEvents.UserBuyActionEvent(buyActionSource, _applicationStateHolder.ApplicationState, "BUSINESS_MONITORING"));            
        }

        public void LogImpressionSuccess(PersonalOfferViewModel personalOffer)
        {
           LogEvent(PersonalOffersEvents.PoImpressionSuccess(personalOffer, true));
        }

        public void LogImpressionUserCanceledAction(PersonalOfferViewModel personalOffer)
        {
            LogEvent(PersonalOffersEvents.PoImpressionUserCanceledAction(personalOffer));            
        }

        public void LogUserCompletedAction(PersonalOfferViewModel personalOffer)
        {
            // The offer's completion event is logged first, then the payment event, as two
            // separate events.
            LogEvent(PersonalOffersEvents.PoImpressionUserCompletedAction(personalOffer));

            // Cost uses the invariant culture, so 4.99 is always written with a dot. CoinsAmount
            // uses the default ToString. The two "0" strings and the count 1 are fixed values sent
            // for every offer.
            LogEvent(PaymentTrackingEvents.PaymentPageUserActionCompletedEvent(
                personalOffer.AssetId,
                string.Empty,
                personalOffer.Cost.ToString(CultureInfo.InvariantCulture),
                "0",
                "0",
                personalOffer.CoinsAmount.ToString(),
                1,
                filterEventType: "BUSINESS_MONITORING"
            ));            
        }

        public void LogCreateTransactionSuccess(PersonalOfferViewModel personalOffer, long transactionId)
        {
            LogEvent(PersonalOffersEvents.PoCreateTransactionSuccess(personalOffer, transactionId));            
        }

        public void LogCreateTransactionFailed(PersonalOfferViewModel personalOffer, string reason)
        {
            LogEvent(PersonalOffersEvents.PoCreateTransactionFailed(personalOffer, reason));
        }
    }
}
