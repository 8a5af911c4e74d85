/*
 * Copies four fields of a lootbox DTO (box type, feature id, box guid and box id strategy) into a
 * create-lootbox model for the CreateLootbox SKU. A null or wrongly typed DTO returns the Empty
 * model without logging. The copied fields are passed through without any checks.
 */
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Model.BenefitData.Builder
{
    public class PaymentPageTemplateBenefitCreateLootboxBuilder : IPaymentPageTemplateBenefitDataModelBuilder
    {
        public bool CanConvert(SkuId sku)
        {
            return sku == SkuId.CreateLootbox;
        }

        public PaymentPageTemplateBenefitDataModelBase Build(PaymentPageTemplateBenefitDataDto benefitDataDto)
        {
            var data = benefitDataDto as PaymentPageTemplateBenefitCreateLootboxDataDto;
            if (data == null)
            {
                return PaymentPageTemplateBenefitCreateLootboxModel.Empty;
            }
            
            return new PaymentPageTemplateBenefitCreateLootboxModel(data.boxType,
                data.featureId, data.boxGuid, data.boxIdStrategy
                );
        }
    }
}
