/*
 * Classifies personal offers by type. One set of types shows an indicator in the lobby. A larger
 * set, the same four types plus Special, is shown on first activation. Both checks are linear
 * searches over small static arrays.
 */
using System;
using System.Linq;
using BRITEVEX.PersonalOffers.API.Model;

namespace BRITEVEX.Shared.PersonalOffers
{
    public static class PersonalOfferExtensions
    {
        /// <summary>
        /// A type missing from an array makes the matching check return false.
        /// </summary>
        private static PersonalOfferType[] _offersWithLobbyIndication =
        {
            PersonalOfferType.Decoy,
            PersonalOfferType.Double,
            PersonalOfferType.RegularFacelift,
            PersonalOfferType.Regular,
        };
        
        private static PersonalOfferType[] _offersToShowOnFirstActivation =
        {
            PersonalOfferType.Decoy,
            PersonalOfferType.Double,
            PersonalOfferType.RegularFacelift,
            PersonalOfferType.Regular,
            PersonalOfferType.Special,
        };

        public static bool HaveLobbyIndication(this PersonalOfferModel model)
        {
            return _offersWithLobbyIndication.Contains(model.OfferTypeId);
        }

        public static bool NeedShowOnFirstActivation(this PersonalOfferModel model)
        {
            return _offersToShowOnFirstActivation.Contains(model.OfferTypeId);
        }
    }
}
