/*
 * Holds the offer to buy and where the buy action came from; the controller copies both in its
 * constructor, sending the source with its first analytics event.
 */
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.PersonalOffers.API.Model;

namespace BRITEVEX.Shared.PersonalOffersCommon.Controller
{
    public class BuyPersonalOfferParameters
    {
        public readonly IPersonalOfferModel PersonalOffer;
        public readonly BuyActionSource BuyActionSource;

        public BuyPersonalOfferParameters(IPersonalOfferModel personalOffer, BuyActionSource buyActionSource)
        {
            PersonalOffer = personalOffer;
            BuyActionSource = buyActionSource;
        }
    }
}
