/*
 * Serves the HiddenObjectTimeBooster SKU by turning its DTO into a time boosters model that
 * carries the booster amount. A null or wrongly typed DTO, or a negative amount, is logged and
 * answered with an Empty model instead.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.HiddenObjectTimeBooster;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            var benefitData =
                benefitDto as PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersDto;
            if (benefitData == null || benefitData.amount < 0)
            {
                Log.Error("Hidden Object Extra Time benefit dto is not valid");
                return PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModel.Empty;
            }

            // Zero passes the check, and the amount is passed on unchanged with no upper bound
            // applied.
            return new PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModel(benefitData.amount);
        }
    }
}
