/*
 * Immutable pair of an int sku id and its reward value.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
	public class SlotoCardsBundleReward
	{
		public readonly int SkuId;
		public readonly double Value;

		public SlotoCardsBundleReward(int skuId, double value)
		{
			SkuId = skuId;
			Value = value;
		}
	}
}
