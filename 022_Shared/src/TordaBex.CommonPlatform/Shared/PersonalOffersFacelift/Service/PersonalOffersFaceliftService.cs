/*
 * Turns a personal-offer DTO into a PersonalOfferFaceliftModel and fixes the offer's end as an
 * absolute UTC time.
 */
using System;
using BRITEVEX.Shared.PersonalOffersFacelift.Model;
using BRITEVEX.Shared.PersonalOffersFacelift.Model.Dto;

namespace BRITEVEX.Shared.PersonalOffersFacelift.Service
{
    public class PersonalOffersFaceliftModelBuilder
    {
        public PersonalOfferFaceliftModel Build(PersonalOffersFaceliftDto dto)
        {
            if (dto == null)
            {
                return PersonalOfferFaceliftModel.Empty;
            }

            // The end time is the call time plus the DTO's seconds, so 90 gives 90 seconds after
            // this call.
            return new PersonalOfferFaceliftModel(DateTime.UtcNow + TimeSpan.FromSeconds(dto.timeToFinishInSec), false,
                dto.offerId,
                dto.paymentPageId,
                dto.offerTypeId, 
                dto.takeOrLeave);
        }
    }
}
