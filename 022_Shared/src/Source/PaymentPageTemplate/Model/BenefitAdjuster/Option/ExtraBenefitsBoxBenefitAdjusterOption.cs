/*
 * Sets the adjuster's key-benefit bounds to at least two and at most three.
 */
using PaymentPageTemplate.Model.BenefitAdjuster.Option.Contract;

namespace PaymentPageTemplate.Model.BenefitAdjuster.Option
{
    public class ExtraBenefitsBoxBenefitAdjusterOption : IPaymentPageTemplateBenefitAdjusterOption
    {
        public int MinKeyBenefits => 2;

        public int MaxKeyBenefits => 3;
    }
}
