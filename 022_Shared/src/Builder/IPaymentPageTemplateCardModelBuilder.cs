/*
 * Contract that converts a card response DTO into the card model.
 */
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.Api.Response;

namespace PaymentPageTemplate.Model.Builder
{
	public interface IPaymentPageTemplateCardModelBuilder
	{
		PaymentPageTemplateCardModel Build(PaymentPageTemplateCardDto cardDto);
	}
}
