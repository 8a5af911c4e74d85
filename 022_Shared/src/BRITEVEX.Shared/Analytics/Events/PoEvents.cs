/*
 * Builds personal-offer analytics events from a UserOffer. The impression event records offer id,
 * image URL, coin cost, mobile product id, coin amount and the cross-out flag. The completed and
 * canceled builders call the same ES user-action method and differ only in the action flag.
 */
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.PersonalOffers.API.Model;
using EventStreaming;
using BRITEVEX.Shared.PersonalOffers;
using BRITEVEX.Shared.API.Model.PersonalOffers;

namespace BRITEVEX.Shared.Analytics.Events
{
    public static class PoEvents
    {
        /// <summary>
        /// isEnableCrossOut is sent through bool.ToString, so it appears as "True" or "False".
        /// </summary>
        public static EventStreamEvent PoImpressionSuccessEvent(UserOffer offer, bool isEnableCrossOut)
        {
            return ES.PoImpressionSuccessEvent(offer.offerId.ToStringFast(),
                offer.imageUrl,
                offer.offerCoinsCost.ToString(), offer.mobileProductID, ((long)offer.offerCoinsAmount).ToString(),
                isEnableCrossOut.ToString());
        }

        public static EventStreamEvent PoImpressionUserCompletedActionEvent(UserOffer offer, CrossoutPo crossOut)
        {
            // The action flag is "1" here and "0" for cancel. crossOut goes out as its integer, so
            // SecondDynamicArea becomes "2" and None becomes "-1".
            return ES.PoImpressionUserActionEvent(offer.offerId.ToStringFast(),
                offer.imageUrl,
                "1", offer.mobileProductID, ((long)offer.offerCoinsAmount).ToString(),
                ((int)crossOut).ToStringFast());
        }

        public static EventStreamEvent PoImpressionUserCanceledActionEvent(UserOffer offer, CrossoutPo crossOut)
        {
            return ES.PoImpressionUserActionEvent(offer.offerId.ToStringFast(),
                offer.imageUrl,
                "0", offer.mobileProductID, ((long)offer.offerCoinsAmount).ToString(),
                ((int)crossOut).ToStringFast());
        }
    }
}
