/*
 * Marker benefit with no fields. SKU data comes from the base, and Empty is a shared instance.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataLuckySpinModel: PaymentPageTemplateBenefitDataModelBase
    {
		public static readonly PaymentPageTemplateBenefitDataLuckySpinModel Empty = new PaymentPageTemplateBenefitDataLuckySpinModel();
        public PaymentPageTemplateBenefitDataLuckySpinModel()
        {
        }
    }
}
