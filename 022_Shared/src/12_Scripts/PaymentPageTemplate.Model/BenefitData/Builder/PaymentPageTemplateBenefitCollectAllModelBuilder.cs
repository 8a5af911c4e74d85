/*
 * Matches only the CollectAll SKU and builds a new, parameterless collect-all model on each call.
 * The DTO is not read, so no input, null included, leads to an Empty model or an error log.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitCollectAllModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitCollectAllModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.CollectAll;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            return new PaymentPageTemplateBenefitDataCollectAllModel();
        }
    }
}
