/*
 * Holds a hint count and reports it to the SKU layer as an amount model with an empty second
 * argument. Empty uses the private constructor, so it carries and reports zero hints.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataHintsModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataHintsModel Empty = new PaymentPageTemplateBenefitDataHintsModel();

        public readonly long HintsAmount;

        private PaymentPageTemplateBenefitDataHintsModel()
        {
        }

        public PaymentPageTemplateBenefitDataHintsModel(long hintsAmount)
        {
            HintsAmount = hintsAmount;
        }

        public override SkuDataModelBase GetSkuDataModel()
        {
            return new SkuDataAmountModel(HintsAmount, string.Empty);
        }
    }
}
