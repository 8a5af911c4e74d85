/*
 * Card presenter contract with Reset, and a SetData that takes a card model, a coupon animation
 * flag and a source of active boosters.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.View;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
	public interface IPaymentPageTemplateCardPresenter
	{
		void Reset();

		void SetData(PaymentPageTemplateCardModel card, bool needShowCouponAnimation, IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder);
	}
}
