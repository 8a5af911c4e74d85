/*
 * Read-only data for showing and buying one personal offer: price and currency, optional prices in
 * other currencies, rewards and benefit models, and the payment card. Derived properties check the
 * benefit models against their shared Empty instances and look up the SlotoBucks entry in
 * OptionalPrices, so a caller can ask about benefits, payment type and alternate currency without
 * unpacking fields.
 */
using System.Collections.Generic;
using System.Linq;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.PersonalOffers.API.Model
{
    public class PersonalOfferViewModel
    {
        public readonly string OfferId;
        public readonly int MaxPurchaseCount;
        public readonly int CurrentPurchaseCount;
        public readonly long AttributeId;
        public readonly string MobileProductId;
        public readonly int PaymentPageId;
        public readonly int PaymentOptionId;
        public readonly CurrencyId PaymentOptionCurrencyId;
        public readonly bool IsCocktailBonus;
        public readonly long CoinsAmount;
        public readonly double Cost;
        /// <summary>
        /// Prices keyed by alternate currency. The SlotoBucks properties below read this map.
        /// </summary>
        public readonly Dictionary<CurrencyId, OptionalPrice> OptionalPrices;
        public readonly string AssetId;
        public readonly long SrPoints;
        public readonly double ClubPoints;
        public readonly long HintsAmount;
        public readonly long ExtraPicks;
        public readonly bool PurchaseWithGiftCard;
        public readonly PaymentPageTemplateBenefitModel[] AllBenefits;
        public readonly PaymentPageTemplateBenefitDataCoinsModel CoinsBenefit;
        public readonly PaymentPageTemplateBenefitDataSecondCurrencyModel SecondCurrencyBenefit;
        public readonly PaymentPageTemplateBenefitDataJourneyModel JourneyBenefit;
        public readonly double SlotoBucks;
        public readonly PaymentPageTemplateCardModel PaymentCardModel;

        /// <summary>
        /// Sentinel with zero values, empty collections and every benefit set to its own Empty
        /// instance, so all the Has checks return false for it.
        /// </summary>
        public static readonly PersonalOfferViewModel Empty = new PersonalOfferViewModel(string.Empty, 0, 0, 0, string.Empty, 0, 0, CurrencyId.Unknown, false, 0, 0, new Dictionary<CurrencyId, OptionalPrice>(), string.Empty, 0, 0, 0, 0, false, System.Array.Empty<PaymentPageTemplateBenefitModel>(), PaymentPageTemplateBenefitDataCoinsModel.Empty, PaymentPageTemplateBenefitDataSecondCurrencyModel.Empty, PaymentPageTemplateBenefitDataJourneyModel.Empty, 0, PaymentPageTemplateCardModel.Empty);

        /// <summary>
        /// Compared against the shared Empty instance. Builders must pass that instance, not a
        /// fresh blank one, to mean none.
        /// </summary>
        public bool HasCoinsBenefit => CoinsBenefit != PaymentPageTemplateBenefitDataCoinsModel.Empty;

        public bool HasSecondCurrencyBenefit => SecondCurrencyBenefit != PaymentPageTemplateBenefitDataSecondCurrencyModel.Empty;

        /// <summary>
        /// True when any benefit is not a buy button. An empty array gives false.
        /// </summary>
        public bool HasAdditionalBenefits => AllBenefits.Any(x => x.Type != PaymentPageTemplateBenefitType.BuyButton);

        public bool HasJourneyBenefit => JourneyBenefit != PaymentPageTemplateBenefitDataJourneyModel.Empty;

        /// <summary>
        /// A journey benefit picks the journey payment type. Otherwise the plain personal offer
        /// type is used.
        /// </summary>
        public PaymentType PaymentType => HasJourneyBenefit ? PaymentType.PersonalOfferWithJourney : PaymentType.PersonalOffer;

        public bool CanBeBoughtWithGems => PaymentOptionCurrencyId == CurrencyId.Gems;

        /// <summary>
        /// Needs all three conditions: a SlotoBucks entry, a cost above 0 and that entry being
        /// affordable.
        /// </summary>
        public bool CanBePurchaseWithSlotoBucks => OptionalPrices.TryGetValue(CurrencyId.SlotoBucks, out var price) && price.Cost > 0 && price.IsAffordable;

        public double SlotoBucksCost
        {
            get
            {
                // When the key is missing, TryGetValue leaves the out variable null, so the cost
                // returns 0.
                OptionalPrices.TryGetValue(CurrencyId.SlotoBucks, out var optionalPrice);
                return optionalPrice == null ? 0d : optionalPrice.Cost;
            }
        }

        /// <summary>
        /// A MaxPurchaseCount of 0 or less means no limit.
        /// </summary>
        public bool HasPurchaseLimit => MaxPurchaseCount > 0;

        /// <summary>
        /// The last parameter, paymentPage, fills PaymentCardModel. The dictionary and array are
        /// stored as passed.
        /// </summary>
        public PersonalOfferViewModel(
            string offerId,
            int maxPurchaseCount,
            int currentPurchaseCount,
            long attributeId,
            string mobileProductId,
            int paymentPageId,
            int paymentOptionId,
            CurrencyId paymentOptionCurrencyId,
            bool isCocktailBonus,
            long coinsAmount,
            double cost,
            Dictionary<CurrencyId, OptionalPrice> optionalPrices,
            string assetId,
            long srPoints,
            double clubPoints,
            long hintsAmount,
            long extraPicks,
            bool purchaseWithGiftCard,
            PaymentPageTemplateBenefitModel[] allBenefits,
            PaymentPageTemplateBenefitDataCoinsModel coinsBenefit,
            PaymentPageTemplateBenefitDataSecondCurrencyModel secondCurrencyBenefit,
            PaymentPageTemplateBenefitDataJourneyModel journeyBenefit,
            double slotoBucks,
            PaymentPageTemplateCardModel paymentPage
            )
        {
            OfferId = offerId;
            MaxPurchaseCount = maxPurchaseCount;
            CurrentPurchaseCount = currentPurchaseCount;
            AttributeId = attributeId;
            MobileProductId = mobileProductId;
            PaymentPageId = paymentPageId;
            PaymentOptionId = paymentOptionId;
            PaymentOptionCurrencyId = paymentOptionCurrencyId;
            IsCocktailBonus = isCocktailBonus;
            CoinsAmount = coinsAmount;
            Cost = cost;
            OptionalPrices = optionalPrices;
            AssetId = assetId;
            SrPoints = srPoints;
            ClubPoints = clubPoints;
            HintsAmount = hintsAmount;
            ExtraPicks = extraPicks;
            PurchaseWithGiftCard = purchaseWithGiftCard;
            AllBenefits = allBenefits;
            CoinsBenefit = coinsBenefit;
            SecondCurrencyBenefit = secondCurrencyBenefit;
            JourneyBenefit = journeyBenefit;
            SlotoBucks = slotoBucks;
            PaymentCardModel = paymentPage;
        }
    }
}
