// PaymentPageTemplateBenefitScrollItem imports this namespace; it uses none of its types.
namespace PaymentPageTemplate.View.Benefits.Other
{
}
