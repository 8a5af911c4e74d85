/*
 * Provider contract that asynchronously builds a root card presenter for a card view model, with a
 * coupon animation flag and a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using PaymentPageTemplate.Presenter.CardPresenters;
using PaymentPageTemplate.ViewModel;

namespace PaymentPageTemplate.Provider
{
	public interface IPaymentPageTemplateCardPresenterProvider
	{
		Task<PaymentPageTemplateCardV2RootPresenter> Provide(PaymentPageTemplateCardV2ViewModel paymentPageTemplateCardModel, bool shouldShowCouponAnimation, CancellationToken token);
	}
}
