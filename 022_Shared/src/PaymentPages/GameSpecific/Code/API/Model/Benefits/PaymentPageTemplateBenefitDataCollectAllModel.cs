/*
 * Marker benefit with no data. It relies on the base for SKU data, and Empty is a single shared
 * instance.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataCollectAllModel : PaymentPageTemplateBenefitDataModelBase
    {
		public static readonly PaymentPageTemplateBenefitDataCollectAllModel Empty = new PaymentPageTemplateBenefitDataCollectAllModel();
        public PaymentPageTemplateBenefitDataCollectAllModel()
        {
        }
    }
}
