/*
 * Factory contract that builds a benefits panel view inside a container, for a given card view and
 * page kind.
 */
using Evtero.Scene.V3;
using PaymentPageTemplate.API.Model;

namespace PaymentPageTemplate.API.View.Benefits
{
	public interface IPaymentPageTemplateBenefitsPanelViewFactory
	{
		IPaymentPageTemplateBenefitsPanelView Get(ContainerNode container, IPaymentPageTemplateBenefitsView cardView, PaymentPageFaceliftKind kind);
	}
}
