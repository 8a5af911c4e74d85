/*
 * Builds benefits holder views on request: each Get call asks the injected UIFactory to create and
 * initialize a new PaymentPageTemplateBenefitsHolderView, returned through its interface.
 */
using PaymentPageTemplate.API.View.Benefits;
using SYDENOR.Common.View;

namespace PaymentPageTemplate.View.Benefits
{
    public class PaymentPageTemplateBenefitsHolderViewFactory : IPaymentPageTemplateBenefitsHolderViewFactory
    {
        private readonly UIFactory _uiFactory;

        public PaymentPageTemplateBenefitsHolderViewFactory(UIFactory uiFactory)
        {
            _uiFactory = uiFactory;
        }

        public IPaymentPageTemplateBenefitsHolderView Get()
        {
            return _uiFactory.CreateAndInitialize<PaymentPageTemplateBenefitsHolderView>();
        }
    }
}
