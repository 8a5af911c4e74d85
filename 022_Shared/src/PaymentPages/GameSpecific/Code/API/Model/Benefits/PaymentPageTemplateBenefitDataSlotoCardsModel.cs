/*
 * Describes a card pack benefit by rareness, count, total count and package type, and builds a
 * nested card SKU model from them.
 */
using SYDENOR.Common.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataSlotoCardsModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataSlotoCardsModel Empty = new PaymentPageTemplateBenefitDataSlotoCardsModel();

        public readonly int Rareness;
        public readonly int Count;
        public readonly int TotalCount;
        public readonly string PackageType;

        private PaymentPageTemplateBenefitDataSlotoCardsModel()
        {
        }

        /// <summary>
        /// packageType defaults to an empty string, while Empty's stays null.
        /// </summary>
        public PaymentPageTemplateBenefitDataSlotoCardsModel(int rareness, int count, int totalCount, string packageType = "")
        {
            Rareness = rareness;
            Count = count;
            TotalCount = totalCount;
            PackageType = packageType;
        }

        /// <summary>
        /// Builds a card SKU model with fixed "0" identifiers, then attaches info holding Count,
        /// Rareness and a one-element array of card types; TotalCount is not used. Example:
        /// rareness 3, count 5 and type "gold" give info (5, 3, "0") with the single card type
        /// ("gold", 3).
        /// </summary>
        public override SkuDataModelBase GetSkuDataModel()
        {
            var skuDataModel = new SkuDataSlotoCardModel("0", string.Empty);
            var skuDataCardTypeModel = new SkuDataCardTypeModel(PackageType, Rareness);
            skuDataModel.AdditionalData = new SkuDataSlotoCardsInfoModel(Count, Rareness, "0", new[] { skuDataCardTypeModel });
            return skuDataModel;
        }
    }
}
