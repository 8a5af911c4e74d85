/*
 * Builds the Mega Bonanza booster model from a MegaBonanza SKU's DTO, keeping its multiplier and
 * duration.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.Api.Response.SkuData;
using PaymentPageTemplate.API.Model.Benefits;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitMegaBonanzaBoosterModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitMegaBonanzaBoosterModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.MegaBonanza;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            PaymentPageTemplateBenefitMegaBonanzaBoosterDataDto dto = 
                benefitDataDto as PaymentPageTemplateBenefitMegaBonanzaBoosterDataDto;

            // One combined test rejects a null or mistyped DTO, a duration of zero or below, or a
            // multiplier of 1 or less. For example, multiplier 1 with duration 60 fails, while
            // multiplier 2 with the same duration passes. The null test comes first, so
            // short-circuit evaluation keeps the field reads from throwing.
            if (dto == null || dto.duration <= 0 || dto.multiplier <= 1)
            {
                Log.Error("Mega bananza booster dto is not valid");
                return PaymentPageTemplateBenefitDataMegaBonanzaBoosterModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataMegaBonanzaBoosterModel
            (
                dto.multiplier,
                dto.duration
            );
        }
    }
}
