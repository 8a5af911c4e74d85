/*
 * Holds a fractional amount for this benefit. The constructor's default of zero matches Empty, and
 * SKU data comes from the base.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataSlotoBucksModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataSlotoBucksModel Empty = new PaymentPageTemplateBenefitDataSlotoBucksModel(0);
        public readonly double Amount;

        public PaymentPageTemplateBenefitDataSlotoBucksModel(double amount = 0)
        {
            Amount = amount;
        }
    }
}
