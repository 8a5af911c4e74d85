/*
 * Pairs an integer sku id with untyped sku data of any shape.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreGoodsItem
    {
        public int skuId;
        public object skuData;
    }
}
