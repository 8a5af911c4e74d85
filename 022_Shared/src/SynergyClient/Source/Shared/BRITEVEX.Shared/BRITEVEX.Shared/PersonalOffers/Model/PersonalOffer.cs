/*
 * Holds an offer's server data, end time and shown flag; HasExpired compares in UTC, counting the
 * exact end moment as expired.
 */
using System;
using BRITEVEX.Shared.API.Model.PersonalOffers;

namespace BRITEVEX.Shared.PersonalOffers.Model
{
    public class PersonalOffer {
        public GameOfferResponse GameOffer;
        public UserOffer Offer;
        public DateTime EndTime;
        public bool Shown;
        public bool HasExpired => EndTime.ToUniversalTime() <= DateTime.UtcNow;
    }
}
