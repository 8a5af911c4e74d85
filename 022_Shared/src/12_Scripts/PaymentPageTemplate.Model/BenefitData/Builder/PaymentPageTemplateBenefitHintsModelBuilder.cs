/*
 * Converts the hints DTO into a hints model carrying the hint amount, and handles only the Hints
 * SKU. A null DTO, a DTO of another type or a negative amount leads to an error log and the Empty
 * hints model. An amount of zero is accepted and passed through.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitHintsModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitHintsModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.Hints;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            var benefitData =
                benefitDto as PaymentPageTemplateBenefitHintsDataDto;
            if (benefitData == null || benefitData.amount < 0)
            {
                Log.Error("Hidden Object Hints benefit dto is not valid");
                return PaymentPageTemplateBenefitDataHintsModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataHintsModel(benefitData.amount);
        }
    }
}
