// PaymentPageTemplateBenefitsHolderView imports this namespace (benefit controller events of another version)
// but uses none of its types; declared for its using directive.
namespace PaymentPageTemplate.API.Controller.Benefits.Events
{
}
