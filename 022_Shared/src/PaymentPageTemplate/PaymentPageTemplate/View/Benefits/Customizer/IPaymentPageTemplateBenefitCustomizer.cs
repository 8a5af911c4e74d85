/*
 * Lets an implementation adjust a benefit model, given a text template, a view type and a position
 * id.
 */
using PaymentPageTemplate.API.Model.Benefits;

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    public interface IPaymentPageTemplateBenefitCustomizer
    {
        void Customize(PaymentPageTemplateBenefitModel benefitModel, IPaymentPageTemplateBenefitText textTemplate, PaymentPageTemplateBenefitViewType viewType, int positionId);
    }
}
