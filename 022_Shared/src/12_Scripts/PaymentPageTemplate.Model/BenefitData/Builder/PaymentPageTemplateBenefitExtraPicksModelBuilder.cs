/*
 * Builds an extra picks model from the pick amount of its DTO, for the ExtraPicks SKU only. A null
 * DTO, a DTO of another type or a negative pick amount is logged as invalid and mapped to the
 * model's Empty instance.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitExtraPicksModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitExtraPicksModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.ExtraPicks;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            var benefitData = benefitDto as PaymentPageTemplateBenefitExtraPicksDataDto;
            // Zero picks passes this check and builds a model holding zero.
            if (benefitData == null || benefitData.pickAmount < 0)
            {
                Log.Error("Blast Extra Picks benefit dto is not valid");
                return PaymentPageTemplateBenefitDataExtraPicksModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataExtraPicksModel(benefitData.pickAmount);
        }
    }
}
