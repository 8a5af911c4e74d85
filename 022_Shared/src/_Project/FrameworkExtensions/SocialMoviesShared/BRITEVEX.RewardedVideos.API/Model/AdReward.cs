/*
 * Links a SKU id to its reward data; the parameterless form and Empty use SkuId.Unknown and the
 * empty SKU data instead of null.
 */
using SYDENOR.Common.Model;

namespace BRITEVEX.RewardedVideos.API.Model
{
	public class AdRewardModel
	{
		public static readonly AdRewardModel Empty = new AdRewardModel();

		public readonly SkuId SkuId;
		public readonly AdRewardSkuDataModel SkuData;
		
		public AdRewardModel()
		{
			SkuId = SkuId.Unknown;
			SkuData = AdRewardSkuDataModel.Empty;
		}

		public AdRewardModel(SkuId skuId, AdRewardSkuDataModel skuData)
		{
			SkuId = skuId;
			SkuData = skuData;
		}
	}
}
