/*
 * Second-currency benefit that only forwards to the amount base. It shares that class's discount
 * and promo-code handling and reports Amount as an amount SKU model. Use the five-argument
 * constructor when the discount flags matter, because the one-argument form leaves both false.
 */
using SYDENOR.Common.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataSecondCurrencyModel : PaymentPageTemplateBenefitDataAmountBase
    {
        public static readonly PaymentPageTemplateBenefitDataSecondCurrencyModel Empty = new PaymentPageTemplateBenefitDataSecondCurrencyModel();

        private PaymentPageTemplateBenefitDataSecondCurrencyModel()
        {
        }

        public PaymentPageTemplateBenefitDataSecondCurrencyModel(long amount)
            : base(amount)
        {
        }

        public PaymentPageTemplateBenefitDataSecondCurrencyModel(long amount, double discountPercentage, double promocodePercentage, long wasAmount, int packageSizeIndex = 0)
            : base(amount, discountPercentage, promocodePercentage, wasAmount, packageSizeIndex)
        {
        }
    }
}
