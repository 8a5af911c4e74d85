/*
 * Pairs an asset identifier with a spin amount for a challenge extension benefit. Empty uses the
 * private constructor, so AssetId is null and SpinsAmount is zero. SKU data comes from the base.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataChallengeExtendModel : PaymentPageTemplateBenefitDataModelBase
    {
        public readonly string AssetId;
        public readonly long SpinsAmount;

        private PaymentPageTemplateBenefitDataChallengeExtendModel()
        {
        }

        public PaymentPageTemplateBenefitDataChallengeExtendModel(string assetId, long amount)
        {
            AssetId = assetId;
            SpinsAmount = amount;
        }
        public static readonly PaymentPageTemplateBenefitDataChallengeExtendModel Empty = new PaymentPageTemplateBenefitDataChallengeExtendModel();
    }
}
