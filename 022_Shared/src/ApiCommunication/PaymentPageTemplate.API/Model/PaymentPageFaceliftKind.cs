namespace PaymentPageTemplate.API.Model
{
	public enum PaymentPageFaceliftKind
	{
		DefaultPaymentPage = 0,
		SlotoClubPaymentPage = 1,
		// PersonalOfferPosterBenefitBox's name for the default payment page
		Base = DefaultPaymentPage
	}
}
