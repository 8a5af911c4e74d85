/*
 * Carries the parameters of a feature offer: trigger, offer type, payment page, display type,
 * offer id and transaction source type. The second-currency variant adds a needed amount and
 * passes -1 as the page id and an empty offer id to the base.
 */
using JetBrains.Annotations;

namespace BRITEVEX.FeatureOffer.API
{
    public class FeatureOfferData
    {
        public readonly FeatureOfferTrigger Trigger;
        public readonly FeatureOfferType Type;
        public readonly int PaymentPageId;
        public readonly FeatureOfferDisplayType DisplayType;
        public readonly string OfferId;

        /// <summary>
        /// Subclasses can set it; it is -1 when no source type is given.
        /// </summary>
        public long TransactionSourceType { get; protected set; }

        /// <summary>
        /// Omitted optional arguments give -1 for the page id and the source type, Undefined for
        /// the display type and an empty offer id.
        /// </summary>
        public FeatureOfferData(FeatureOfferTrigger trigger, FeatureOfferType offerType,
            int paymentPageId = (-1), FeatureOfferDisplayType displayType = FeatureOfferDisplayType.Undefined,
            string offerId = "", long transactionSourceType = (-1))
        {
            Trigger = trigger;
            Type = offerType;
            PaymentPageId = paymentPageId;
            DisplayType = displayType;
            OfferId = offerId;

            TransactionSourceType = transactionSourceType;
        }
    }

    public class FeatureOfferSecondCurrencyData : FeatureOfferData
    {
        public readonly long NeededAmount;

        public FeatureOfferSecondCurrencyData(FeatureOfferTrigger trigger, FeatureOfferType offerType,
            long neededAmount, int transactionSourceType,
            FeatureOfferDisplayType displayType = FeatureOfferDisplayType.Undefined)
            : base(trigger, offerType, -1, displayType, "", transactionSourceType)
        {
            NeededAmount = neededAmount;
            // The int argument widens to long; the base constructor has already stored the same
            // value.
            TransactionSourceType = transactionSourceType;
        }
    }
}
