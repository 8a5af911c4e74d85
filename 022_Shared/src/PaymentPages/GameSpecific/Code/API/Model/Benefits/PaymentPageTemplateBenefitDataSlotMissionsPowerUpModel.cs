/*
 * Holds a spin count for a slot missions power-up benefit. The count is not passed to SKU data,
 * which comes from the base. Empty uses the private constructor, so Spins is zero.
 */
using SYDENOR.Common.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataSlotMissionsPowerUpModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataSlotMissionsPowerUpModel Empty = new PaymentPageTemplateBenefitDataSlotMissionsPowerUpModel();

        public readonly int Spins;

        private PaymentPageTemplateBenefitDataSlotMissionsPowerUpModel()
        {
        }

        public PaymentPageTemplateBenefitDataSlotMissionsPowerUpModel(int spins)
        {
            Spins = spins;
        }
    }
}
