/*
 * Disposable contract for a group of card presenters. SetData takes a card with a tag, a coupon
 * animation flag and a boosters source. Its events report buy clicks with card and option,
 * benefits scrolling and benefits opening.
 */
using Evtero.Scene.V3;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.View;
using System;

namespace PaymentPageTemplate.Presenter
{
	public interface IPaymentPageTemplateCardPresentersGroup : IDisposable
	{
		event Action<PaymentPageTemplateCardModel, PaymentPageTemplateOptionModel> BuyClicked;

		void SetData(PaymentPageTemplateCardModel card, int tag, bool needShowCouponAnimation, IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder);

		void StartPromoCodeAnimation();

		event Action BenefitsScrolling;

		event Action<PaymentPageTemplateCardModel> BenefitsOpened;

		ContainerNode ViewContainer { get; }
	}
}
