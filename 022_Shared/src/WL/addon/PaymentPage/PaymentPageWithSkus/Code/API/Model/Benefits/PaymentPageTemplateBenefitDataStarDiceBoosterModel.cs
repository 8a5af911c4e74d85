/*
 * Booster benefit that adds nothing to the booster base, so its duration is reported as duration
 * SKU data. Empty has a duration of zero.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataStarDiceBoosterModel : PaymentPageTemplateBenefitDataBoosterModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataStarDiceBoosterModel Empty = new PaymentPageTemplateBenefitDataStarDiceBoosterModel();
        private PaymentPageTemplateBenefitDataStarDiceBoosterModel()
        {
        }

        public PaymentPageTemplateBenefitDataStarDiceBoosterModel(double duration): base(duration)
        {
        }
    }
}
