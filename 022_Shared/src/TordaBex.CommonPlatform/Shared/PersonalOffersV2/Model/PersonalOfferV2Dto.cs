/*
 * Plain field bag for one personal offer: seconds remaining, ids, payment page, offer type,
 * take-or-leave flag and asset id.
 */
using BRITEVEX.PersonalOffers.API.Model;

namespace BRITEVEX.Shared.PersonalOffersV2.Model
{
    public class PersonalOfferV2Dto
    {
        public int timeToFinishInSec;
        public long offerId;
        public PaymentPage paymentPage;
        public bool takeOrLeave;
        public int paymentPageId;
        public PersonalOfferType offerTypeId;
        public long assetId;
    }
}
