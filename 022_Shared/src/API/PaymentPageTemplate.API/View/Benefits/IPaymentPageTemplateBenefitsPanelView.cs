/*
 * Panel view contract that takes key, additional and buy button benefit arrays in one call, with
 * the key view type defaulting to Undefined, and raises Scrolling.
 */
using System;
using Evtero.Scene.V3;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;

namespace PaymentPageTemplate.API.View.Benefits
{
	public interface IPaymentPageTemplateBenefitsPanelView : IDisposable
	{
		event Action Scrolling;
		
		void SetBenefits(
			PaymentPageTemplateBenefitModel[] keyBenefits, 
			PaymentPageTemplateBenefitModel[] additionalBenefits, 
			PaymentPageTemplateBenefitModel[] buyButtonBenefits, 
			PaymentPageTemplateBenefitViewType keyBenefitsViewType = PaymentPageTemplateBenefitViewType.Undefined);
	}
}
