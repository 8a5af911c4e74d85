/*
 * Converts the spins DTO behind the CasinoGuardFastHoney SKU into a booster model holding its spin
 * count. A DTO of the wrong type or a negative spin count is logged, with the SKU id in the
 * message, and replaced by the model's Empty instance; zero spins is accepted.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitCasinoGuardBoosterModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitCasinoGuardBoosterModelBuilder");

        /// <summary>
        /// Matches exactly one SKU value.
        /// </summary>
        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.CasinoGuardFastHoney;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            var benefitData = benefitDto as PaymentPageTemplateBenefitCasinoGuardBoosterSpinsDataDto;
            if (benefitData == null || benefitData.spinCount < 0)
            {
                Log.Error($"Sku data id:{SkuId.CasinoGuardFastHoney} failed to parse");
                return PaymentPageTemplateBenefitDataCasinoGuardBoosterModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataCasinoGuardBoosterModel(benefitData.spinCount);
        }
    }
}
