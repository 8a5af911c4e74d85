/*
 * Marker benefit with no fields; it is told apart only by its type. It uses the base SKU data, and
 * Empty is a shared instance.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataTwoHrPowerModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataTwoHrPowerModel Empty = new PaymentPageTemplateBenefitDataTwoHrPowerModel();
        public PaymentPageTemplateBenefitDataTwoHrPowerModel()
        {
        }
    }
}
