/*
 * Deserialised reward: integer SKU id, value and an expiration timestamp as a double.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
	public class RewardCollectionDto
	{
		public int skuId;
		public double value;
		public double expirationTs;
	}
}
