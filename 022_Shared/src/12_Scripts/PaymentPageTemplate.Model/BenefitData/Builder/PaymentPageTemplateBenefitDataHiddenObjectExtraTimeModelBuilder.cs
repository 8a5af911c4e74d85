/*
 * Converts the hidden object extra time DTO into a model holding its extra time value, and claims
 * only the HiddenObjectExtraTime SKU. A null or differently typed DTO, or a negative extra time,
 * is logged and answered with the model's Empty instance. Zero extra time is valid and produces a
 * model.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.HiddenObjectExtraTime;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            var benefitData =
                benefitDto as PaymentPageTemplateBenefitDataHiddenObjectExtraTimeDto;
            if (benefitData == null || benefitData.extraTime < 0)
            {
                Log.Error("Hidden Object Extra Time benefit dto is not valid");
                return PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModel(benefitData.extraTime);
        }
    }
}
