/*
 * Turns a gift card DTO into a gift card model that holds the coupon type id, for the GiftCard SKU
 * only.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitGiftCardModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitGiftCardModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.GiftCard;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            var giftCardBenefitDataDto = benefitDataDto as PaymentPageTemplateBenefitGiftCardDataDto;
            // Unlike the amount checks elsewhere, zero is rejected here: the coupon type id must
            // be at least 1. A DTO with couponTypeId 0 or below is logged and replaced by the
            // Empty model, as is a null or wrongly typed DTO.
            if (giftCardBenefitDataDto == null || giftCardBenefitDataDto.couponTypeId <= 0)
            {
                Log.Error("Invalid Gift Card benefit dto");
                return PaymentPageTemplateBenefitDataGiftCardModel.Empty;
            }

            return new PaymentPageTemplateBenefitDataGiftCardModel(giftCardBenefitDataDto.couponTypeId);
        }
    }
}
