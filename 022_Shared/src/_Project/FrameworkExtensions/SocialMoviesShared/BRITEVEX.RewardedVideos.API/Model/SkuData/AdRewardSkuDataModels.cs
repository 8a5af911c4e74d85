/*
 * Base type for reward data; Empty is one shared instance that stands for no data.
 */
namespace BRITEVEX.RewardedVideos.API.Model
{
	public class AdRewardSkuDataModel
	{
		public static readonly AdRewardSkuDataModel Empty = new AdRewardSkuDataModel();
	}
}
