/*
 * Holds one personal offer's identifiers, price, reward amounts and benefit models. All values are
 * set once through the constructor, and a shared Empty instance stands in for the absence of an
 * offer.
 */
using System;
using PaymentPageTemplate.API.Model.Benefits;

namespace BRITEVEX.Shared.PersonalOffers.Model
{
    public class PersonalOfferViewModel
    {
        public readonly string OfferId;
        public readonly long AttributeId;
        public readonly string MobileProductId;
        public readonly int PaymentPageId;
        public readonly int PaymentOptionId;
        public readonly bool IsCocktailBonus;
        public readonly long CoinsAmount;
        public readonly double Cost;
        public readonly string AssetId;
        public readonly long SrPoints;
        public readonly double ClubPoints;
        public readonly long HintsAmount;
        public readonly long ExtraPicks;
        public readonly bool PurchaseWithGiftCard;
        /// <summary>
        /// Readonly fixes only the array reference; holders of this model can still change the
        /// elements.
        /// </summary>
        public readonly PaymentPageTemplateBenefitModel[] AllBenefits;
        public readonly PaymentPageTemplateBenefitDataCoinsModel CoinsBenefit;

        /// <summary>
        /// Several neighbouring parameters share a type, such as the long attributeId, coinsAmount,
        /// srPoints, hintsAmount and extraPicks. Positional arguments in the wrong order therefore
        /// compile and go unnoticed, so callers must keep this order.
        /// </summary>
        public PersonalOfferViewModel(string offerId, long attributeId, string mobileProductID, int paymentPageId, int paymentOptionId, bool isCocktailBonus, long coinsAmount, double cost, string assetId, long srPoints, double clubPoints, long hintsAmount, long extraPicks, bool purchaseWithGiftCard, PaymentPageTemplateBenefitModel[] allBenefits, PaymentPageTemplateBenefitDataCoinsModel coinsBenefit)
        {
            OfferId = offerId;
            AttributeId = attributeId;
            MobileProductId = mobileProductID;
            PaymentPageId = paymentPageId;
            PaymentOptionId = paymentOptionId;
            IsCocktailBonus = isCocktailBonus;
            CoinsAmount = coinsAmount;
            Cost = cost;
            AssetId = assetId;
            SrPoints = srPoints;
            ClubPoints = clubPoints;
            HintsAmount = hintsAmount;
            ExtraPicks = extraPicks;
            PurchaseWithGiftCard = purchaseWithGiftCard;
            AllBenefits = allBenefits;
            CoinsBenefit = coinsBenefit;
        }
        
        /// <summary>
        /// Uses empty strings, zeros, an empty benefit array and the coins model's own Empty. Code
        /// reading this instance can iterate AllBenefits and read CoinsBenefit without null checks.
        /// One instance is shared by every user of Empty.
        /// </summary>
        public static readonly PersonalOfferViewModel Empty = new PersonalOfferViewModel(string.Empty, 0, string.Empty, 0,0,false, 0, 0, string.Empty, 0, 0, 0, 0, false, Array.Empty<PaymentPageTemplateBenefitModel>(), PaymentPageTemplateBenefitDataCoinsModel.Empty);
    }
}
