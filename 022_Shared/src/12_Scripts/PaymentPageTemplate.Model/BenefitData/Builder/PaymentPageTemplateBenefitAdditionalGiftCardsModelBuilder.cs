/*
 * Turns a benefit DTO for the additional gift cards SKU into a display model that carries its
 * delta. CanConvert accepts only SkuId.AdditionalGiftCards. Build falls back to the model's Empty
 * instance when the DTO is of another type or its delta is negative.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitAdditionalGiftCardsModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitAdditionalGiftCardsModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.AdditionalGiftCards;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            var benefitData = benefitDto as PaymentPageTemplateAdditionalCardsAmountDto;
            // A delta of zero passes and yields a model holding zero; only a negative delta or a
            // wrong or null DTO is rejected.
            if (benefitData == null || benefitData.delta < 0)
            {
                Log.Error("Doors Extra Tickets benefit dto is not valid");
                return PaymentPageTemplateAdditionalGiftCardModel.Empty;
            }

            return new PaymentPageTemplateAdditionalGiftCardModel(benefitData.delta);
        }
    }
}
