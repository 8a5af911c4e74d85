/*
 * Read-only bundle record; FilteredSkuUnits builds a new array of the units not marked hidden on
 * every read, while AllSkuUnits keeps the array that was passed in.
 */
using System.Linq;
using Core.Utils;

namespace BRITEVEX.Bundles.API.Model
{
    public class BundleModel
    {
        /// <summary>
        /// Shared placeholder with empty id, name and units.
        /// </summary>
        public static BundleModel Empty = new BundleModel(string.Empty, string.Empty, Array<BundleSkuUnitModel>.Empty);

        public readonly string Id;
        public readonly string Name;
        public readonly BundleSkuUnitModel[] AllSkuUnits;
        public BundleSkuUnitModel[] FilteredSkuUnits => AllSkuUnits.Where(su => !su.IsHidden).ToArray();

        public BundleModel(string id, string name, BundleSkuUnitModel[] skuUnits)
        {
            Id = id;
            Name = name;
            AllSkuUnits = skuUnits;
        }
    }
}
