/*
 * Holds a booster count for a hidden object benefit and reports it as an amount SKU model with an
 * empty second argument. Unlike the extra time model, this class overrides GetSkuDataModel. Empty,
 * declared last, uses the private constructor and reports zero.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModel : PaymentPageTemplateBenefitDataModelBase
    {
        public readonly long Amount;

        private PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModel()
        {

        }

        public PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModel(long amount)
        {
            Amount = amount;
        }

        public override SkuDataModelBase GetSkuDataModel()
        {
            return new SkuDataAmountModel(Amount, string.Empty);
        }

        public static readonly PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModel Empty = new PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModel();
    }
}
