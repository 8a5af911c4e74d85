/*
 * Builder contract for benefit data models: CanConvert reports whether a builder handles a given
 * SKU, and Build converts a benefit data DTO.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
	public interface IPaymentPageTemplateBenefitDataModelBuilder
	{
		bool CanConvert(SkuId sku);

		PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto coinsBenefitDataDto);
	}
}
