/*
 * Recognises only the CocktailBonus SKU and answers every Build call with a new, parameterless
 * cocktail bonus model. The DTO is never read, so even a null DTO produces a model rather than an
 * Empty fallback.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitCocktailBonusModelBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.CocktailBonus;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            return new PaymentPageTemplateBenefitDataCocktailBonusModel();
        }
    }
}
