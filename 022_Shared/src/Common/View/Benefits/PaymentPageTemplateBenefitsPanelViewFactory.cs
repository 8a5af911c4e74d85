/*
 * Creates benefits panel views. The UIFactory and the holder factory are injected once, and each
 * Get call builds a new PaymentPageTemplateBenefitsPanelView for the given container, card view
 * and page kind, passing both dependencies through.
 */
using Evtero.Scene.V3;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.View.Benefits;
using SYDENOR.Common.View;

namespace PaymentPageTemplate.View.Benefits
{
    public class PaymentPageTemplateBenefitsPanelViewFactory : IPaymentPageTemplateBenefitsPanelViewFactory
    {
        private readonly UIFactory _uiFactory;
        private readonly IPaymentPageTemplateBenefitsHolderViewFactory _benefitsHolderFactory;

        public PaymentPageTemplateBenefitsPanelViewFactory(
            UIFactory uiFactory,
            IPaymentPageTemplateBenefitsHolderViewFactory benefitsHolderFactory
        )
        {
            _uiFactory = uiFactory;
            _benefitsHolderFactory = benefitsHolderFactory;
        }

        public IPaymentPageTemplateBenefitsPanelView Get(
            ContainerNode container,
            IPaymentPageTemplateBenefitsView cardView,
            PaymentPageFaceliftKind kind
        )
        {
            // Each call returns a new panel, so each panel builds its own holder and table inside
            // the container and card view it is given.
            return new PaymentPageTemplateBenefitsPanelView(container, cardView, kind, _uiFactory, _benefitsHolderFactory);
        }
    }
}
