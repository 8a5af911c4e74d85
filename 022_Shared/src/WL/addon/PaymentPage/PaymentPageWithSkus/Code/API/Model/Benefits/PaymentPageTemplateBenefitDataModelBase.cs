/*
 * Root of the benefit data models. Its GetSkuDataModel returns SKU data built from an empty
 * string, which subclasses without an override inherit.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataModelBase Undefined = new PaymentPageTemplateBenefitDataModelBase();

        public virtual SkuDataModelBase GetSkuDataModel()
        {
            return new SkuDataModelBase(string.Empty);
        }
    }
}
