/*
 * Contract that converts a card holder response DTO into its model.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.Api.Response;

namespace PaymentPageTemplate.Model.Builder
{
	public interface IPaymentPageTemplateCardHolderModelBuilder
	{
		PaymentPageTemplateCardHolderModel Build(PaymentPageTemplateCardHolderDto cardHolderDto);
	}
}
