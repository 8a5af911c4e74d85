/*
 * Holds a spin count for a progression booster benefit. The count is not passed to SKU data, which
 * comes from the base, and Empty is built with zero.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitProgressionBoosterSpinsModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitProgressionBoosterSpinsModel Empty = new PaymentPageTemplateBenefitProgressionBoosterSpinsModel(0);

        public readonly int Spins;

        public PaymentPageTemplateBenefitProgressionBoosterSpinsModel(int spins)
        {
            Spins = spins;
        }
    }
}
