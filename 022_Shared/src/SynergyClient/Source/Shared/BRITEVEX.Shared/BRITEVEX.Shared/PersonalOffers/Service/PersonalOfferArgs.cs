/*
 * Carries a personal offer and whether its popup should be shown.
 */
using BRITEVEX.Shared.PersonalOffers.Model;

namespace BRITEVEX.Shared.PersonalOffers.Service {
    public class PersonalOfferArgs {
        public PersonalOffer PersonalOffer;
        public bool ShowPopup;
    }
}
