/*
 * Holds an integer roll count and reports it to the SKU layer as an amount model with an empty
 * second argument. Empty uses the private constructor and so reports zero rolls.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataSnakesDiceRollModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataSnakesDiceRollModel Empty = new PaymentPageTemplateBenefitDataSnakesDiceRollModel();

        public readonly int Amount;

        private PaymentPageTemplateBenefitDataSnakesDiceRollModel()
        {
        }

        public PaymentPageTemplateBenefitDataSnakesDiceRollModel(int amount)
        {
            Amount = amount;
        }

        public override SkuDataModelBase GetSkuDataModel()
        {
            return new SkuDataAmountModel(Amount, string.Empty);
        }
    }
}
