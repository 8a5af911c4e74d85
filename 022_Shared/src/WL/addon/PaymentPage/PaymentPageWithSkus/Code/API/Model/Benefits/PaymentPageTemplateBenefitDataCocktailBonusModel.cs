/*
 * Marker benefit with no fields. SKU data comes from the base, and Empty is one shared instance.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataCocktailBonusModel: PaymentPageTemplateBenefitDataModelBase
    {
		public static readonly PaymentPageTemplateBenefitDataCocktailBonusModel Empty = new PaymentPageTemplateBenefitDataCocktailBonusModel();
        public PaymentPageTemplateBenefitDataCocktailBonusModel()
        {
        }
    }
}
