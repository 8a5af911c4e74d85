namespace PaymentPageTemplate.API.Model.Benefits
{
	public enum PaymentPageTemplateBenefitType
	{
		Undefined,
		Main,
		Key,
		Additional,
		BuyButton,
		// the names PersonalOfferPosterBenefitBox gives: the offer's items (the first shown as key benefits) and its popular items (shown with the rest)
		Item = Key,
		PopularItem = Additional
	}
}
