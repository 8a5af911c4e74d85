/*
 * Immutable holder for a lootbox benefit's four strings. It keeps the base GetSkuDataModel, so its
 * SKU data is built from an empty string and none of these fields.
 */
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitCreateLootboxModel : PaymentPageTemplateBenefitDataModelBase
    {
        /// <summary>
        /// Built by the private constructor, so all four fields are null here.
        /// </summary>
        public static readonly PaymentPageTemplateBenefitCreateLootboxModel Empty = new PaymentPageTemplateBenefitCreateLootboxModel();

        public readonly string BoxType;
        public readonly string FeatureId;
        public readonly string BoxGuid;
        public readonly string BoxIdStrategy;

        private PaymentPageTemplateBenefitCreateLootboxModel()
        {
        }

        /// <summary>
        /// Omitted optional arguments become empty strings, not null.
        /// </summary>
        public PaymentPageTemplateBenefitCreateLootboxModel(string boxType, string featureId, string boxGuid = "", string boxIdStrategy = "")
        {
            BoxType = boxType;
            FeatureId = featureId;
            BoxGuid = boxGuid;
            BoxIdStrategy = boxIdStrategy;
        }
    }
}
