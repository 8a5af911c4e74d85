/*
 * View contract for a holder of benefit slots addressed by position id. The per-position setters
 * for icon, gift card icon, text line and amount return the view itself, so calls can be chained.
 * SetBenefits fills slots from benefit models with a view type that defaults to Undefined, and
 * Reset is available to clear them. The view is disposable and exposes its scene node.
 */
using System;
using Evtero.Scene.V3;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.Model;

namespace PaymentPageTemplate.API.View.Benefits
{
	public interface IPaymentPageTemplateBenefitsHolderView : IDisposable
	{
		AbstractNode Node { get; }
		
		IPaymentPageTemplateBenefitsHolderView SetIcon(int positionId, PaymentPageTemplateBenefitIconType skuId);
		IPaymentPageTemplateBenefitsHolderView SetGiftCardIcon(int positionId, int giftCardId);
		IPaymentPageTemplateBenefitsHolderView SetText(int positionId, PaymentPageTemplateBenefitTextLineId lineId, string text);
		IPaymentPageTemplateBenefitsHolderView SetAmount(int positionId, string amount);
		
		void WithSlotoClubSeparator();

		void Reset();

		void SetBenefits(PaymentPageTemplateBenefitModel[] benefits, PaymentPageTemplateBenefitViewType viewType = PaymentPageTemplateBenefitViewType.Undefined);
	}
}
