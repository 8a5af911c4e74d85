/*
 * Empty base class that the benefit model derives from.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitModelBase
    {
    }
}
