namespace PaymentPageTemplate.View.Benefits.Other
{
}
