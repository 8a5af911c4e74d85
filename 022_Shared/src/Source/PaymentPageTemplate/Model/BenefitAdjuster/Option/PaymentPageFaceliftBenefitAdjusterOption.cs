/*
 * Sets both key-benefit bounds to two, so the adjuster aims for exactly two key benefits.
 */
using PaymentPageTemplate.Model.BenefitAdjuster.Option.Contract;

namespace PaymentPageTemplate.Model.BenefitAdjuster.Option
{
    public class PaymentPageFaceliftBenefitAdjusterOption : IPaymentPageTemplateBenefitAdjusterOption
    {
        public int MinKeyBenefits => 2;

        public int MaxKeyBenefits => 2;
    }
}
