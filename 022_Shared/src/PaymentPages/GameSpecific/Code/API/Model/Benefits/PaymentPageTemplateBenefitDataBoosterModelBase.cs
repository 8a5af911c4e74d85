/*
 * Base for booster benefits that store a Duration and report it to the SKU layer as a duration
 * model with an empty second argument. The parameterless constructor leaves Duration at zero.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataBoosterModelBase : PaymentPageTemplateBenefitDataModelBase
    {
        public readonly double Duration;

        protected PaymentPageTemplateBenefitDataBoosterModelBase()
        {
        }

        protected PaymentPageTemplateBenefitDataBoosterModelBase(double duration)
        {
            Duration = duration;
        }

        public override SkuDataModelBase GetSkuDataModel()
        {
            return new SkuDataDurationModel(Duration, string.Empty);
        }
    }
}
