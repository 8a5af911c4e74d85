/*
 * Builds the stamp benefit model for SkuId.StampIt from a quantity, a bonus multiplier and a stamp
 * type.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitStampModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitStampModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.StampIt;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            PaymentPageTemplateBenefitStampDataDto dto = 
                benefitDataDto as PaymentPageTemplateBenefitStampDataDto;

            // At least one stamp is required, so quantity 0 fails and 1 passes. A null or mistyped
            // DTO is caught first.
            if (dto == null || dto.quantity < 1)
            {
                Log.Error("Invalid stamps benefit dto");
                return PaymentPageTemplateBenefitDataStampModel.Empty;
            }

            // bonusMultiplier and type are not validated and go to the model as given.
            return new PaymentPageTemplateBenefitDataStampModel(dto.quantity, dto.bonusMultiplier, dto.type);
        }
    }
}
