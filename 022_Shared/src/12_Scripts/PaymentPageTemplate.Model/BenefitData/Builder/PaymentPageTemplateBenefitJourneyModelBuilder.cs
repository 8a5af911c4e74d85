/*
 * Handles only the Journey SKU and returns a new parameterless journey model from Build regardless
 * of the DTO. The DTO is never read, so even null input yields a model.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitJourneyModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.Journey;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            return new PaymentPageTemplateBenefitDataJourneyModel();
        }
    }
}
