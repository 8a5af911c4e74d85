/*
 * Holds club points as a double and reports them to the SKU layer as an amount model with an empty
 * second argument. Empty uses the private constructor, so it reports zero points.
 */
using SYDENOR.Common.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataSlotoClubModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataSlotoClubModel Empty = new PaymentPageTemplateBenefitDataSlotoClubModel();

        public readonly double Points;

        private PaymentPageTemplateBenefitDataSlotoClubModel()
        {
        }

        public PaymentPageTemplateBenefitDataSlotoClubModel(double points)
        {
            Points = points;
        }

        public override SkuDataModelBase GetSkuDataModel()
        {
            return new SkuDataAmountModel(Points, string.Empty);
        }
    }
}
