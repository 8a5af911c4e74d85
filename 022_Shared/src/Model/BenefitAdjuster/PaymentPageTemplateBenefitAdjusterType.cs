/*
 * Benefit adjuster kinds, with Unknown as the zero default.
 */
namespace PaymentPageTemplate.Model.BenefitAdjuster
{
	public enum PaymentPageTemplateBenefitAdjusterType
	{
		Unknown,
		PaymentPageFacelift,
		ExtraBenefitsBox
	}
}
