using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    // Fills a benefit's icon and texts on the benefits holder for one kind of benefit (by SkuId).
    public interface IPaymentPageTemplateBenefitCustomizer
    {
        void Customize(PaymentPageTemplateBenefitModel benefitModel, IPaymentPageTemplateBenefitText textTemplate, PaymentPageTemplateBenefitViewType viewType, int positionId);
    }
}
