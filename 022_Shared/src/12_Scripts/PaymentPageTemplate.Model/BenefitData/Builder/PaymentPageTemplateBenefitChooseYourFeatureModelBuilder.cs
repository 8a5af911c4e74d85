/*
 * Handles every SKU in two contiguous ranges of the SkuId enum and turns a generic amount DTO into
 * a choose-your-feature model with that amount. A helper rejects a null or wrongly typed DTO and a
 * negative amount, each with its own log line. Build then logs a second, general error and returns
 * the Empty model.
 */
using Evtero.Dev;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitChooseYourFeatureModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        public bool CanConvert(SkuId sku)
        {
            // Both ranges rely on the numeric order of the enum members: any SKU declared between
            // the bounds is accepted too, and reordering the enum changes which SKUs match.
            return (sku >= SkuId.ChooseYourFeatureCoins56 && sku <= SkuId.ChooseYourFeatureDailyQuests) ||
                   (sku >= SkuId.ChooseYourFeatureLockedBingoMarkers && sku <= SkuId.ChooseYourFeatureFacebookCalendar1x);
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            var benefitAmountDto = benefitDataDto as PaymentPageTemplateBenefitAmountDto;
            if (!Validate(benefitAmountDto))
            {
                Log.Error($"{nameof(PaymentPageTemplateBenefitAmountDto)} is not valid");
                return PaymentPageTemplateBenefitChooseYourFeatureModel.Empty;
            }

            return new PaymentPageTemplateBenefitChooseYourFeatureModel(benefitAmountDto.amount);
        }

        private static bool Validate(PaymentPageTemplateBenefitAmountDto dto)
        {
            // A DTO of another type also arrives here as null, because Build casts with as before
            // calling.
            if (dto == null)
            {
                Log.Error("Coins benefit dto is NULL.");
                return false;
            }

            if (dto.amount < 0)
            {
                Log.Error("The quantity in benefit dto has NEGATIVE value.");
                return false;
            }

            return true;
        }
    }
}
