/*
 * Settings contract that exposes the tutorial URL for the payment page.
 */
namespace PaymentPageTemplate.API.Model
{
	public interface IPaymentPageFaceliftDynamicConfigSettings
	{
		string TutorialUrl { get; }
	}
}
