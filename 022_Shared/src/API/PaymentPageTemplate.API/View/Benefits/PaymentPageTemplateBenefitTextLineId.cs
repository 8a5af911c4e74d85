/*
 * Names the text line in a benefit slot that the holder view's SetText writes to.
 */
namespace PaymentPageTemplate.API.View.Benefits
{
	public enum PaymentPageTemplateBenefitTextLineId
	{
		Upper,
		Lower,
		Middle
	}
}
