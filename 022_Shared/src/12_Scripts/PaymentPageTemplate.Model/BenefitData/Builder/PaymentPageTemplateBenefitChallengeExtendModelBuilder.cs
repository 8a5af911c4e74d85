/*
 * Builds a challenge extend model from its DTO, passing on the asset id together with the amount.
 * Only the ExtendChallenge SKU is accepted. A DTO of another type, or one with a negative amount,
 * is logged and turned into the Empty model; the asset id itself is not checked.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitChallengeExtendModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitChallengeExtendModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.ExtendChallenge;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            var benefitData = benefitDto as PaymentPageTemplateBenefitChallengeExtendDataDto;
            if (benefitData == null || benefitData.amount < 0)
            {
                Log.Error("Challenge Extend benefit dto is not valid");
                return PaymentPageTemplateBenefitDataChallengeExtendModel.Empty;
            }

            // An amount of zero reaches this line and is kept as zero.
            return new PaymentPageTemplateBenefitDataChallengeExtendModel(benefitData.assetId, benefitData.amount);
        }
    }
}
