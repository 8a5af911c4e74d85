/*
 * Empty base type for benefit payloads, letting one benefitData field hold any of them.
 */
namespace PaymentPageTemplate.Api.Response.SkuData
{
    public class PaymentPageTemplateBenefitDataDto
    {
    }
}
