/*
 * Holds a spin count for a choose-your-feature benefit. GetSkuDataModel is inherited from the
 * base, so the count is not passed into SKU data, and Empty keeps it at zero.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitChooseYourFeatureModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitChooseYourFeatureModel Empty = new PaymentPageTemplateBenefitChooseYourFeatureModel();
        public readonly long SpinsAmount;
        
        private PaymentPageTemplateBenefitChooseYourFeatureModel()
        {
        }

        public PaymentPageTemplateBenefitChooseYourFeatureModel(long amount)
        {
            SpinsAmount = amount;
        }
    }
}
