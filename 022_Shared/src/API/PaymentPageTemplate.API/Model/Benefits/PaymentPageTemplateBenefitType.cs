namespace PaymentPageTemplate.API.Model.Benefits
{
	public enum PaymentPageTemplateBenefitType
	{
		Undefined,
		Main,
		Key,
		Additional,
		BuyButton
	}
}
