/*
 * Carries untyped SKU data for a pachinko benefit and hands it on as text: null becomes an empty
 * string, and any other object becomes its ToString result. Empty is typed as the base class.
 */
using SYDENOR.Common.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataPachinkoModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataModelBase Empty = new PaymentPageTemplateBenefitDataPachinkoModel();

        public object SkuData;

        public override SkuDataModelBase GetSkuDataModel()
        {
            return new SkuDataPachinkoModel(SkuData?.ToString() ?? string.Empty, string.Empty);
        }

        public PaymentPageTemplateBenefitDataPachinkoModel()
        {
        }
    }
}
