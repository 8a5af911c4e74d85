/*
 * Benefit view sizes; PersonalOffer has the same numeric value as Small (3).
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
	public enum PaymentPageTemplateBenefitViewType
	{
		Undefined,
		Big,
		Middle,
		Small,
		PersonalOffer = Small
	}
}
