/*
 * Describes one purchasable option on a payment page: its cost and old cost in one currency, an
 * alternative price, product, page and payment type identifiers, and the bundle of items it
 * contains. Every field except IsUsed is readonly and set once by the constructor, and
 * SlotoStorePaymentPageModel reads IsUsed on all its options to decide whether the page is used.
 */
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.SlotoStore.Core.Model.PaymentPage
{
    public class SlotoStoreOptionModel
    {
        public readonly int OptionId;
        public readonly double Cost;
        public readonly double OldCost;
        public readonly CurrencyId CurrencyId;
        public readonly string MobileProductName;
        public readonly int MobileProductId;
        public readonly long PageAttributeId;
        public readonly int PaymentTypeId;
        public readonly SlotoStoreAlternativePriceModel AlternativePrice;
        public readonly long BundleId;
        /// <summary>
        /// Stored as passed, without copying, so the caller and this option share one array.
        /// </summary>
        public readonly SlotoStoreBundleItemModel[] Bundle;
        /// <summary>
        /// Starts false and is never set in this class; whoever owns the option must mark it.
        /// </summary>
        public bool IsUsed;

        public SlotoStoreOptionModel( int optionId,
                                      double cost,
                                      double oldCost,
                                      CurrencyId currencyId,
                                      string mobileProductName,
                                      int mobileProductId,
                                      long pageAttributeId,
                                      int paymentTypeId,
                                      SlotoStoreAlternativePriceModel alternativePrice,
                                      long bundleId,
                                      SlotoStoreBundleItemModel[] bundle )
        {
            OptionId = optionId;
            Cost = cost;
            OldCost = oldCost;
            CurrencyId = currencyId;
            MobileProductName = mobileProductName;
            MobileProductId = mobileProductId;
            PageAttributeId = pageAttributeId;
            PaymentTypeId = paymentTypeId;
            AlternativePrice = alternativePrice;
            BundleId = bundleId;
            Bundle = bundle;
        }
    }
}
