/*
 * Converts a StarDice SKU's booster DTO into a model whose only value is the booster duration.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitStarDiceBoosterModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitStarDiceBoosterModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.StarDice;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            PaymentPageTemplateBenefitStarDiceBoosterDataDto  dto = 
                benefitDataDto as PaymentPageTemplateBenefitStarDiceBoosterDataDto;

            // A null or mistyped DTO, or a duration of 0 or less, logs an error and returns Empty.
            // As a result, a booster model is made only with a positive duration.
            if (dto == null || dto.duration <= 0)
            {
                Log.Error("Star dice booster dto is not valid");
                return PaymentPageTemplateBenefitDataStarDiceBoosterModel.Empty;
            }

            // No upper limit is applied to the duration.
            return new PaymentPageTemplateBenefitDataStarDiceBoosterModel(dto.duration);
        }
    }
}
