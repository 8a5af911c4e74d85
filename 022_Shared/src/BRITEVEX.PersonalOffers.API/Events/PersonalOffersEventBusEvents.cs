/*
 * Event names for opening, buying and changing personal offers.
 */
namespace BRITEVEX.PersonalOffers.API.Events
{
    public class PersonalOffersEventBusEvents
    {
        /// <summary>
        /// These strings are matched exactly by whoever publishes or subscribes.
        /// </summary>
        public const string OpenPersonalOfferFromInApp = "OpenPersonalOfferFromInApp";
        public const string OpenPersonalOfferFromInAppByTemplateId = "OpenPersonalOfferFromInAppByTemplateId";
        public const string PurchasePersonalOffer = "PurchasePersonalOffer";
        public const string PersonalOfferChanged = "PersonalOfferChanged";
    }
}
