/*
 * Maps SkuId.TwoHrPower to a parameterless two-hour power model.
 */
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitTwoHrPowerModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.TwoHrPower;
        }

        /// <summary>
        /// The DTO is never read, not even for null, so every call creates a new model without
        /// logging.
        /// </summary>
        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            return new PaymentPageTemplateBenefitDataTwoHrPowerModel();
        }
    }
}
