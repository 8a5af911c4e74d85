/*
 * Option contract giving the minimum and maximum number of key benefits.
 */
namespace PaymentPageTemplate.Model.BenefitAdjuster.Option.Contract
{
	public interface IPaymentPageTemplateBenefitAdjusterOption
	{
		int MinKeyBenefits { get; }

		int MaxKeyBenefits { get; }
	}
}
