/*
 * Turns a TimeMachineBattery benefit DTO into a model holding its battery amount.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitTimeMachineBatteryModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitTimeMachineBatteryModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.TimeMachineBattery;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            PaymentPageTemplateBenefitTimeMachineBatteryDataDto dto = benefitDto as PaymentPageTemplateBenefitTimeMachineBatteryDataDto;

            // Only negative amounts are rejected, so an amount of 0 is accepted. The null test
            // comes first, so a wrong DTO type, which the as cast turns into null, is logged
            // instead of throwing.
            if (dto == null || dto.amount < 0)
            {
                Log.Error("Time machine battery benefit dto is not valid");
                return PaymentPageTemplateBenefitDataTimeMachineBatteryModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataTimeMachineBatteryModel(dto.amount);
        }
    }
}
