/*
 * Carries a multiplier, a base multiplier, a duration and a bundle identifier as writable fields.
 * SKU data comes from the base, so none of these values are reported there. Empty is a shared
 * instance with all four at zero.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataLeprechaunModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataLeprechaunModel Empty = new PaymentPageTemplateBenefitDataLeprechaunModel();

        public double Multiplier;
        public double Duration;
        public long BundleId;
        public double BaseMultiplier;

        public PaymentPageTemplateBenefitDataLeprechaunModel()
        {
        }

        public PaymentPageTemplateBenefitDataLeprechaunModel(double multiplier, double duration, long bundleId, double baseMultiplier)
        {
            Multiplier = multiplier;
            Duration = duration;
            BundleId = bundleId;
            BaseMultiplier = baseMultiplier;
        }
    }
}
