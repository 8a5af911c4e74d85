/*
 * Payment page variants; Base is an alias of DefaultPaymentPage, value 0.
 */
namespace PaymentPageTemplate.API.Model
{
	public enum PaymentPageFaceliftKind
	{
		DefaultPaymentPage = 0,
		SlotoClubPaymentPage = 1,
		Base = DefaultPaymentPage
	}
}
