/*
 * Holds a whole-number points amount for this benefit. It keeps the base GetSkuDataModel, so the
 * amount is not reported in SKU data, and Empty holds zero.
 */
using SYDENOR.Common.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataTrsPointsModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataTrsPointsModel Empty = new PaymentPageTemplateBenefitDataTrsPointsModel();

        public readonly long Amount;

        private PaymentPageTemplateBenefitDataTrsPointsModel()
        {
        }

        public PaymentPageTemplateBenefitDataTrsPointsModel(long amount)
        {
            Amount = amount;
        }
    }
}
