/*
 * Contract of one personal offer. Settable identity and display fields sit beside read-only price,
 * reward, expiry and product details. InitializeUserOffer takes a Stream to set up the UserOffer.
 */
using System;
using BRITEVEX.Shared.API.Model.PersonalOffers;

namespace BRITEVEX.PersonalOffers.API.Model
{
    public interface IPersonalOfferModel
    {
        DateTime EndTime { get; }

        bool Shown { get; set; }

        long OfferId { get; set; }
        int PaymentPageId { get; set; }
        PersonalOfferType OfferTypeId { get; set; }
        bool TakeOrLeave { get; set; }
        bool HasExpired { get; }

        string MobileProductID { get; }
        bool IsCocktailBonus { get; }
        long CoinsAmount { get; }
        double Cost { get; }
        long AssetId { get; }
        long SrPoints { get; }

        UserOffer Offer { get; }

        BRITEVEX.Shared.PersonalOffersV2.Model.PaymentPage PaymentPage { get; }

        long AttributeId { get; }

        void InitializeUserOffer(System.IO.Stream bgStream);
    }
}
