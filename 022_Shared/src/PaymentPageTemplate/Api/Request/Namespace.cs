// IPaymentPageTemplateApi imports this namespace of request models; it uses none of its types.
namespace PaymentPageTemplate.Api.Request
{
}
