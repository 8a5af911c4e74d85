using System;
using BRITEVEX.Shared.API.Model.PersonalOffers;

namespace BRITEVEX.PersonalOffers.API.Model
{
    /// <summary>An active personal offer as the facelift service hands it to the popups and controllers.</summary>
    public interface IPersonalOfferModel
    {
        DateTime EndTime { get; }

        /// <summary> Client shows offer window</summary>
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

        /// <summary>The server's offer the model was made from (images, discount, coin amounts).</summary>
        UserOffer Offer { get; }

        /// <summary>The offer's payment page (its options and bundles), as BuyPersonalOfferController reads it.</summary>
        BRITEVEX.Shared.PersonalOffersV2.Model.PaymentPage PaymentPage { get; }

        /// <summary>The payment page attribute the offer is bought by (its first option's).</summary>
        long AttributeId { get; }

        /// <summary>Takes the offer's background image, downloaded from its dynamic assets.</summary>
        void InitializeUserOffer(System.IO.Stream bgStream);
    }
}
