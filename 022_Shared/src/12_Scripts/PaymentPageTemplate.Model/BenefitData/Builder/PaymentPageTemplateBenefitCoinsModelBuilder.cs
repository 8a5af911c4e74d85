/*
 * Converts a coins benefit DTO into a coins model, with or without discount details. Validate runs
 * first and returns the Empty model for null input, a DTO that is not the coins type, or a
 * negative quantity. Build uses the discounted constructor only when a discount object exists and
 * its previous quantity is below the current one; otherwise the model carries the quantity alone.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitCoinsModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplateBenefitCoinsModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.Coins;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto coinsBenefitDataDto)
        {
            if (!Validate(coinsBenefitDataDto))
                return PaymentPageTemplateBenefitDataCoinsModel.Empty;

            var dto = coinsBenefitDataDto as PaymentPageTemplateBenefitCoinsDataDto;
            // Example: quantity 1200 with wasQuantity 1000 builds the discount model with both
            // figures and both percentages. A wasQuantity of 1200 or more, or no discount object,
            // falls through to the plain model.
            if (dto?.discount != null && dto.discount.wasQuantity < dto.quantity)
            {
                return new PaymentPageTemplateBenefitDataCoinsModel(
                    dto.quantity,
                    dto.discount.percentage,
                    dto.discount.promocodePercentage,
                    dto.discount.wasQuantity,
                    0);
            }

            // Validate has already proved dto non-null and of the coins type, so the quantity is
            // read directly.
            return new PaymentPageTemplateBenefitDataCoinsModel(dto?.quantity ?? 0);
        }

        private static bool Validate(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            if (benefitDto == null)
            {
                Log.Error("Coins benefit dto is NULL.");
                return false;
            }

            var gotCoinsDto = benefitDto as PaymentPageTemplateBenefitCoinsDataDto;
            if (gotCoinsDto == null)
            {
                Log.Error("Benefit dto has to be PaymentPageTemplateBenefitCoinsDataDto type, but it is not.");
                return false;
            }

            if (gotCoinsDto.quantity < 0)
            {
                Log.Error("The quantity in benefit dto has NEGATIVE value.");
                return false;
            }

            return true;
        }
    }
}
