/*
 * Composer contract for one SKU: SupportedSku names it, and Compose turns a payment flow result,
 * card and option into a buy result.
 */
using PaymentPageTemplate.API.Model;
using SYDENOR.Common.Model;
using BRITEVEX.Payments.API.Model.Result;

namespace PaymentPageTemplate.ResultComposer
{
	public interface IPaymentPageTemplateResultComposer
	{
		SkuId SupportedSku { get; }

		BuyResultBase Compose(PaymentFlowResult paymentFlowResult, PaymentPageTemplateCardModel card, PaymentPageTemplateOptionModel option);
	}
}
