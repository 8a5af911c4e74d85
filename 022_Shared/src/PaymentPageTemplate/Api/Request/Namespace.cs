namespace PaymentPageTemplate.Api.Request
{
}
