/*
 * Shared base for benefits measured by an amount, with optional discount and promo-code
 * percentages. Subclasses forward to its constructors, and GetSkuDataModel turns Amount into an
 * amount SKU model with an empty second argument.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataAmountBase : PaymentPageTemplateBenefitDataModelBase
    {
        public readonly long Amount;
        public readonly double DiscountPercentage;
        public readonly long WasAmount;
        public readonly bool HasDiscount;
        public readonly bool HasPromoCode;
        public readonly double PromocodePercentage;
        /// <summary>
        /// Unlike the other fields this one is writable. Only the five-argument constructor sets
        /// it, and it defaults to zero.
        /// </summary>
        public int PackageSizeIndex;

        public double TotalDiscountPercentage
        {
            // The two percentages are simply added, with no cap: a discount of 20 and a promo code
            // of 10 give 30.
            get { return DiscountPercentage + PromocodePercentage; }
        }

        protected PaymentPageTemplateBenefitDataAmountBase()
        {
        }

        public PaymentPageTemplateBenefitDataAmountBase(long amount)
        {
            Amount = amount;
        }

        public PaymentPageTemplateBenefitDataAmountBase(long amount, double discountPercentage, double promocodePercentage, long wasAmount, int packageSizeIndex = 0)
        {
            Amount = amount;
            DiscountPercentage = discountPercentage;
            PromocodePercentage = promocodePercentage;
            WasAmount = wasAmount;
            PackageSizeIndex = packageSizeIndex;
            // The flags are derived once from the percentages, so a value of zero reports false.
            // The shorter constructors leave both flags false.
            HasDiscount = DiscountPercentage > double.Epsilon;
            HasPromoCode = PromocodePercentage > double.Epsilon;
        }

        public override SkuDataModelBase GetSkuDataModel()
        {
            return new SkuDataAmountModel(Amount, string.Empty);
        }
    }
}
