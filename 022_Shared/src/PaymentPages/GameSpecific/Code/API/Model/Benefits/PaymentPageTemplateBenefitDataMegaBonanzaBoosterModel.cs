/*
 * Booster benefit that adds a writable multiplier to the duration kept by the booster base. Its
 * SKU data reports only the duration, not the multiplier. Empty uses the private constructor,
 * which leaves both at zero.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataMegaBonanzaBoosterModel : PaymentPageTemplateBenefitDataBoosterModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataMegaBonanzaBoosterModel Empty = new PaymentPageTemplateBenefitDataMegaBonanzaBoosterModel();
        public double Multiplier;

        private PaymentPageTemplateBenefitDataMegaBonanzaBoosterModel()
        {
        }

        public PaymentPageTemplateBenefitDataMegaBonanzaBoosterModel(double multiplier, double duration): base(duration)
        {
            Multiplier = multiplier;
        }
    }
}
