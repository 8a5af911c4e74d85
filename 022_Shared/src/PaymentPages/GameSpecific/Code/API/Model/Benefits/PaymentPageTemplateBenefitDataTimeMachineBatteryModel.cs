/*
 * Holds a charge amount for a time machine battery benefit. The charge is not reported in SKU
 * data, which comes from the base, and Empty has a charge of zero.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataTimeMachineBatteryModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataTimeMachineBatteryModel Empty = new PaymentPageTemplateBenefitDataTimeMachineBatteryModel();

        public readonly long ChargeAmount;

        private PaymentPageTemplateBenefitDataTimeMachineBatteryModel()
        {
        }

        public PaymentPageTemplateBenefitDataTimeMachineBatteryModel(long amount)
        {
            ChargeAmount = amount;
        }
    }
}
