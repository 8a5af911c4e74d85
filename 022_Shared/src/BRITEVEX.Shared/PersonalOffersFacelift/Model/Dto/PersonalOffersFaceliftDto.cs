/*
 * Public lowercase fields receive the active-offer response through Newtonsoft.Json before the
 * service passes them to the model builder.
 */
using Newtonsoft.Json;

namespace BRITEVEX.Shared.PersonalOffersFacelift.Model.Dto
{
    public class PersonalOffersFaceliftDto 
    {
        #pragma warning disable
        public string assetId;
        public long offerId;
        public int offerTypeId;
        public int paymentPageId;
        public bool takeOrLeave;
        public int timeToFinishInSec;
    }
}
