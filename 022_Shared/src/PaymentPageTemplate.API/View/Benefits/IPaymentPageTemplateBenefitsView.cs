/*
 * Card view contract that exposes the key benefits container and a button size, and accepts the
 * buy button's benefit SKU.
 */
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.API.View.Benefits
{
	public interface IPaymentPageTemplateBenefitsView
	{
		ContainerNode KeyBenefitsContainer { get; }

		Size GetShowButtonSize { get; }

		void SetBuyButtonBenefitType(SkuId benefitSkuId);
	}
}
