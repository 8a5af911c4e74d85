/*
 * Presenter contract that asynchronously applies a card view model, with a coupon animation flag,
 * cancellable by token.
 */
using System.Threading;
using System.Threading.Tasks;
using PaymentPageTemplate.ViewModel;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public interface IPaymentPageTemplateCardV2Presenter
    {
        Task SetData(PaymentPageTemplateCardV2ViewModel viewModel, bool shouldShowCouponAnimation, CancellationToken token);
    }
}
