/*
 * Factory contract that returns a benefits holder view.
 */
namespace PaymentPageTemplate.API.View.Benefits
{
	public interface IPaymentPageTemplateBenefitsHolderViewFactory
	{
		IPaymentPageTemplateBenefitsHolderView Get();
	}
}
