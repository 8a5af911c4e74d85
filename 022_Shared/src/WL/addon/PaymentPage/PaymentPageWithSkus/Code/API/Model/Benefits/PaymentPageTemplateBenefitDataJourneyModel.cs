/*
 * Amount-based benefit with only a parameterless constructor, so its amount, discounts and flags
 * stay zero or false.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataJourneyModel : PaymentPageTemplateBenefitDataAmountBase
    {
		public static readonly PaymentPageTemplateBenefitDataJourneyModel Empty = new PaymentPageTemplateBenefitDataJourneyModel();
        public PaymentPageTemplateBenefitDataJourneyModel()
        {
        }
    }
}
