/*
 * Maps both SkuId.LuckySpin and SkuId.LuckySpinLegacy to the same Lucky Spin model.
 */
using PaymentPageTemplate.Api.Response.SkuData;
using PaymentPageTemplate.API.Model.Benefits;
using Core.HttpApi.Extensions;
using SYDENOR.Common.Model;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
	public class PaymentPageTemplateBenefitLuckySpinModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        public bool CanConvert(SkuId sku)
		{
			return sku == SkuId.LuckySpin || sku == SkuId.LuckySpinLegacy;
		}
        
        /// <summary>
        /// The DTO argument is never read, not even for null, so every call returns a new
        /// parameterless model and nothing is logged.
        /// </summary>
        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
			return new PaymentPageTemplateBenefitDataLuckySpinModel();
		}
    }
}
