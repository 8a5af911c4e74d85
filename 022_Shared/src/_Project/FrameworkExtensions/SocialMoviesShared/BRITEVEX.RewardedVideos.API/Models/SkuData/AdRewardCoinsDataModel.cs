/*
 * Reward data subtype holding a coin amount fixed at construction.
 */
namespace BRITEVEX.RewardedVideos.API.Model
{
	public class AdRewardCoinsDataModel : AdRewardSkuDataModel
	{
		public readonly double Amount;

		public AdRewardCoinsDataModel(double amount)
		{
			Amount = amount;
		}
	}
}
