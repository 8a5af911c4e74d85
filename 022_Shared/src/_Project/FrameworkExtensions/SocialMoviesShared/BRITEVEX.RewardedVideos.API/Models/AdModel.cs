using System;
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.Model;

namespace BRITEVEX.RewardedVideos.API.Model
{
	public class AdModel
	{
		public static readonly AdModel Empty = new AdModel();

		public readonly AdPlacement Placement;
		public readonly AdPlacementStatus Status;
		public readonly string AssetId;
		public readonly List<AdRewardModel> Rewards;

		public bool IsAvailableOnProvider;
		public DateTime ActivationDate;

		public AdModel()
		{
			AssetId = "0";
			Placement = AdPlacement.Unknown;
			Status = AdPlacementStatus.Unknown;
			Rewards = new List<AdRewardModel>();
			IsAvailableOnProvider = false;
			ActivationDate = DateTime.UtcNow;
		}

		public AdModel(AdPlacement placement, AdPlacementStatus status, int activeInSec, List<AdRewardModel> rewards, string assetId)
		{
			Placement = placement;
			Status = status;
			Rewards = rewards;
			AssetId = assetId;
			ActivationDate = DateTime.UtcNow + TimeSpan.FromSeconds(activeInSec);
		}

		/// <summary>
		/// Returns current reward adSkuModel data.
		/// </summary>
		public AdRewardSkuDataModel GetRewardDataBySkuId(SkuId skuId)
		{
			var reward = Rewards.FirstOrDefault(r => r.SkuId == skuId);
			return reward?.SkuData ?? AdRewardSkuDataModel.Empty;
		}

		#region State

		/// <summary>
		/// Returns a value indicating whether the ad can be played at the current time.
		/// </summary>
		public bool CanBeShown => IsAvailableOnProvider && Status == AdPlacementStatus.Active;

		/// <summary>
		/// Returns a value indicating whether the ad is on cooldown.
		/// </summary>
		public bool IsCooldown => Status == AdPlacementStatus.Cooldown || Status == AdPlacementStatus.DailyCapReached;

		/// <summary>
		/// Contains the remaining time in sec for ad to become active.
		/// </summary>
		public int ActiveInSec => (int) (ActivationDate - DateTime.UtcNow).TotalSeconds;

		#endregion
	}
}
