/*
 * Holds a fractional win amount for a time machine benefit. SKU data comes from the base and
 * ignores the amount, and Empty, built by the private constructor, holds zero.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataTimeMachineWinModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataTimeMachineWinModel Empty = new PaymentPageTemplateBenefitDataTimeMachineWinModel();
        public readonly double Amount;

        private PaymentPageTemplateBenefitDataTimeMachineWinModel()
        {
        }

        public PaymentPageTemplateBenefitDataTimeMachineWinModel(double amount)
        {
            Amount = amount;
        }
    }
}
