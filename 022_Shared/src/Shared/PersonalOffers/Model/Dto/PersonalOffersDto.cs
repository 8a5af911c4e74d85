/*
 * Holds one personal offer as returned by the offers API. The service sorts arrays of these by
 * offerPriority before building models.
 */
using Newtonsoft.Json;

namespace BRITEVEX.Shared.PersonalOffers.Model.Dto
{
    public class PersonalOffersDto
    {
        public string offerId;
        public string templateId;
        public int offerTypeId;
        public int paymentPageId;
        public bool takeOrLeave;
        public int timeToFinishInSec;
        public int offerPriority;
        public int triggerId;
        public int maxPurchaseCount;
        public int currentPurchaseCount;
    }
}
