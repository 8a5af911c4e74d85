/*
 * Wraps the raw SKU data of a pachinko DTO in a pachinko model for the Pachinko SKU. A missing or
 * wrongly typed DTO, or a null rawData, returns the Empty model without logging. Otherwise rawData
 * is set through an object initializer rather than a constructor argument.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitDataPachinkoModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.Pachinko;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            var dto = benefitDto as PaymentPageTemplateBenefitPachinkoDataDto;
            if (dto == null || dto.rawData == null)
            {
                return PaymentPageTemplateBenefitDataPachinkoModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataPachinkoModel()
            {
                SkuData = dto.rawData
            };
        }
    }
}
