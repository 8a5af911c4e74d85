/*
 * Base reward that is identified only by its sku id string.
 */
using BRITEVEX.PickGame.API.Enum;

namespace BRITEVEX.PickGame.API.Model.Rewards
{
	/// <summary>
	/// Subclasses add data, and callers tell them apart by SkuId and by casting.
	/// </summary>
	public class PickGameBaseRewardModel
	{
		public readonly string SkuId;

		public PickGameBaseRewardModel(string skuId)
		{
		    SkuId = skuId;
		}
    }
}
