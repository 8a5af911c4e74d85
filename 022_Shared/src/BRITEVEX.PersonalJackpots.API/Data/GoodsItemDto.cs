/*
 * One goods entry: a sku id with untyped sku data.
 */
namespace BRITEVEX.PersonalJackpots.API.Data
{
    public class GoodsItemDto
    {
        public int skuId;
        public object skuData;
    }
}
