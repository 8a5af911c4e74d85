/*
 * Benefit kinds; Item and PopularItem share the numeric values of Key (2) and Additional (3).
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
	public enum PaymentPageTemplateBenefitType
	{
		Undefined,
		Main,
		Key,
		Additional,
		BuyButton,
		Item = Key,
		PopularItem = Additional
	}
}
