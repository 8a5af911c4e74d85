/*
 * Contract that converts a benefit response DTO into the benefit model.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response;

namespace PaymentPageTemplate.Model.Builder
{
	public interface IPaymentPageTemplateBenefitModelBuilder
	{
		PaymentPageTemplateBenefitModel Build(PaymentPageTemplateBenefitDto benefitDto);
	}
}
