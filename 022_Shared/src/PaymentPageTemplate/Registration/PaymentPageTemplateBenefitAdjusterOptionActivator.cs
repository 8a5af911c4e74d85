/*
 * Holds a delegate that turns a PaymentPageTemplateBenefitAdjusterType into an option instance;
 * the module builds it with a lambda that resolves the keyed option registered for that type.
 */
using System;
using PaymentPageTemplate.Model.BenefitAdjuster;
using PaymentPageTemplate.Model.BenefitAdjuster.Option.Contract;

namespace PaymentPageTemplate.Registration
{
    public class PaymentPageTemplateBenefitAdjusterOptionActivator
    {
        public readonly Func<PaymentPageTemplateBenefitAdjusterType, IPaymentPageTemplateBenefitAdjusterOption> Activator;

        public PaymentPageTemplateBenefitAdjusterOptionActivator(Func<PaymentPageTemplateBenefitAdjusterType, IPaymentPageTemplateBenefitAdjusterOption> activator)
        {
            Activator = activator;
        }
    }
}
