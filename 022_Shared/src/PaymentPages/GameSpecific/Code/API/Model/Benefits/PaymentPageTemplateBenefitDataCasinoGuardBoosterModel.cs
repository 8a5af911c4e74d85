/*
 * Holds a spin count for a casino guard booster. The only constructor requires a count, so Empty
 * passes zero. SKU data comes from the base.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataCasinoGuardBoosterModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataCasinoGuardBoosterModel Empty = new PaymentPageTemplateBenefitDataCasinoGuardBoosterModel(0);

        public readonly int SpinCount;

        public PaymentPageTemplateBenefitDataCasinoGuardBoosterModel(int spinCount)
        {
            SpinCount = spinCount;
        }
    }
}
