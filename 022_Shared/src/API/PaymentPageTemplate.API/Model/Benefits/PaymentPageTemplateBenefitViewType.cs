namespace PaymentPageTemplate.API.Model.Benefits
{
	public enum PaymentPageTemplateBenefitViewType
	{
		Undefined,
		Big,
		Middle,
		Small,
		// the lobby's personal offer poster (PersonalOfferPosterBenefitBox) shows its benefits small
		PersonalOffer = Small
	}
}
