/*
 * Coin benefit that adds nothing to the amount base and only forwards its constructors. Amount,
 * discounts, flags and the amount SKU model all come from the base. The one-argument form leaves
 * both discount percentages at zero and both flags false.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataCoinsModel : PaymentPageTemplateBenefitDataAmountBase
    {
        public static readonly PaymentPageTemplateBenefitDataCoinsModel Empty = new PaymentPageTemplateBenefitDataCoinsModel();

        private PaymentPageTemplateBenefitDataCoinsModel()
        {
        }

        public PaymentPageTemplateBenefitDataCoinsModel(long amount)
            : base(amount)
        {
        }

        public PaymentPageTemplateBenefitDataCoinsModel(long amount, double discountPercentage, double promocodePercentage, long wasAmount, int packageSizeIndex = 0)
            : base(amount, discountPercentage, promocodePercentage, wasAmount, packageSizeIndex)
        {
        }
    }
}
