/*
 * Builds the Saga progression booster model for SkuId.SagaProgressionBooster, whose only payload
 * is a spin count.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitProgressionBoosterSpinsModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitProgressionBoosterSpinsModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.SagaProgressionBooster;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto spinsBenefitDataDto)
        {
            PaymentPageTemplateBenefitSpinsDto dto = 
                spinsBenefitDataDto as PaymentPageTemplateBenefitSpinsDto;

            // A null or mistyped DTO, or spins of 0 or fewer, logs an error and yields the shared
            // Empty model.
            if (dto == null || dto.spins <= 0)
            {
                Log.Error("Invalid SagaProgressionBooster benefit dto");
                return PaymentPageTemplateBenefitProgressionBoosterSpinsModel.Empty;
            }

            // Spins reach this point above zero and pass through an explicit int cast, so the
            // model always receives an int, whatever the DTO field's type.
            return new PaymentPageTemplateBenefitProgressionBoosterSpinsModel((int)dto.spins);
        }
    }
}
