/*
 * Serialized bundle shape: a named bundle with its SKU units, each of whose skuId defaults to "0".
 */
namespace BRITEVEX.Bundles.API.Model.Dto
{
    public class BundleDto
    {
        public string id;
        public string name;
        public BundleSkuUnitDto[] skuUnits;
    }

    public class BundleSkuUnitDto
    {
        public object data;
        public string id;
        public double multiplier;
        public string skuId = "0";
    }
}
