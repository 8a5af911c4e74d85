/*
 * SKU unit inside a bundle, adding an id, a multiplier and a hidden flag to the base SKU model.
 */
using BRITEVEX.SkuHandler.API.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace BRITEVEX.Bundles.API.Model
{
    public class BundleSkuUnitModel : SkuModel
    {
        public readonly string Id;
        public readonly double Multiplier;
        public readonly bool IsHidden;

        /// <summary>
        /// Shared placeholder with empty data and id, a zero multiplier and the SKU id "unknown".
        /// Being static, every user gets the same instance.
        /// </summary>
        public static readonly BundleSkuUnitModel Empty = new BundleSkuUnitModel(new SkuDataModelBase(string.Empty), string.Empty, 0, "unknown");

        public BundleSkuUnitModel(SkuDataModelBase data, string id, double multiplier, string skuId, bool isHidden = false) : base(skuId, data)
        {
            Id = id;
            Multiplier = multiplier;
            IsHidden = isHidden;
        }
    }
}
