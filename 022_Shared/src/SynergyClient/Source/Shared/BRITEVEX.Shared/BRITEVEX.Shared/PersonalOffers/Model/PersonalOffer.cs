using System;
using BRITEVEX.Shared.API.Model.PersonalOffers;

namespace BRITEVEX.Shared.PersonalOffers.Model
{
    public class PersonalOffer {
        public GameOfferResponse GameOffer;
        public UserOffer Offer;
        public DateTime EndTime;
        public bool Shown;
        // the offer's end time passed (EndTime is set local or UTC by the services: compared in UTC)
        public bool HasExpired => EndTime.ToUniversalTime() <= DateTime.UtcNow;
    }
}
