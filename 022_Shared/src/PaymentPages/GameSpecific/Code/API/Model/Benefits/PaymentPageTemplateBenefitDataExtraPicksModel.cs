/*
 * Holds a pick count and hands it to the SKU layer as an amount model with an empty second
 * argument. Empty comes from the private constructor, so both its count and the amount it reports
 * are zero.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataExtraPicksModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataExtraPicksModel Empty = new PaymentPageTemplateBenefitDataExtraPicksModel();

        public readonly long PickAmount;

        private PaymentPageTemplateBenefitDataExtraPicksModel()
        {
        }

        public PaymentPageTemplateBenefitDataExtraPicksModel(long pickAmount)
        {
            PickAmount = pickAmount;
        }

        public override SkuDataModelBase GetSkuDataModel()
        {
            return new SkuDataAmountModel(PickAmount, string.Empty);
        }
    }
}
