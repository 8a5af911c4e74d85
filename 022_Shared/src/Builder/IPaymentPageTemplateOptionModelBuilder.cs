/*
 * Contract that converts an option response DTO into the option model.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.Api.Response;

namespace PaymentPageTemplate.Model.Builder
{
	public interface IPaymentPageTemplateOptionModelBuilder
	{
		PaymentPageTemplateOptionModel Build(PaymentPageTemplateOptionDto optionDto);
	}
}
