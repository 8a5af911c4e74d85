/*
 * Contract that converts the get page response DTO into the page model.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.Api.Response;

namespace PaymentPageTemplate.Model.Builder
{
	public interface IPaymentPageTemplateModelBuilder
	{
		PaymentPageTemplateModel Build(PaymentPageTemplateGetPageResponseDto dto);
	}
}
