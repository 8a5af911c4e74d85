/*
 * Converts a Gems SKU's second-currency DTO into a model, in either a plain quantity form or a
 * discounted form. Build first runs the static Validate, which logs and fails for a null input, a
 * wrong DTO type or a negative quantity. Only after that does Build read the discount to pick the
 * form.
 */
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;
using PaymentPageTemplate.API.Model.Benefits;
using XLog;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitSecondCurrencyModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitSecondCurrencyModelBuilder");

        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.Gems;
        }
        
        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            if (!Validate(benefitDto))
            {
                return PaymentPageTemplateBenefitDataSecondCurrencyModel.Empty;
            }

            PaymentPageTemplateBenefitSecondCurrencyDataDto secondCurrencyDataDto =
                benefitDto as PaymentPageTemplateBenefitSecondCurrencyDataDto;

            // The discounted form is used only when a discount exists and its wasQuantity is below
            // the current quantity. For example, quantity 120 with wasQuantity 100 gives the
            // five-argument model, while quantity 100 with wasQuantity 100 falls through to the
            // plain one.
            if (secondCurrencyDataDto?.discount != null && secondCurrencyDataDto.discount.wasQuantity < secondCurrencyDataDto.quantity)
            {
                return new PaymentPageTemplateBenefitDataSecondCurrencyModel(secondCurrencyDataDto.quantity, 
                    secondCurrencyDataDto.discount.percentage, 
                    secondCurrencyDataDto.discount.promocodePercentage, 
                    secondCurrencyDataDto.discount.wasQuantity,
                    0);
            }

            return new PaymentPageTemplateBenefitDataSecondCurrencyModel(secondCurrencyDataDto?.quantity ?? 0);
        }

        /// <summary>
        /// Logs and returns false at the first rule that fails, so each bad input produces exactly
        /// one error line. A quantity of zero still passes.
        /// </summary>
        private static bool Validate(PaymentPageTemplateBenefitDataDto benefitDto)
        {
            if (benefitDto == null)
            {
                Log.Error("Gems benefit dto is NULL.");
                return false;
            }

            PaymentPageTemplateBenefitSecondCurrencyDataDto dto =
                benefitDto as PaymentPageTemplateBenefitSecondCurrencyDataDto;

            if (dto == null)
            {
                Log.Error("Benefit dto has to be PaymentPageTemplateBenefitSecondCurrencyDataDto type, but it is not.");
                return false;
            }

            if (dto.quantity < 0)
            {
                Log.Error("The quantity in benefit dto has NEGATIVE value.");
                return false;
            }

            return true;
        }
    }
}
