/*
 * Contract for a synchronous command that disposes dynamic benefit icons.
 */
namespace PaymentPageTemplate.API.DynamicIconsContract
{
	public interface IDisposeDynamicBenefitIconsCommand
	{
		void Execute();
	}
}
