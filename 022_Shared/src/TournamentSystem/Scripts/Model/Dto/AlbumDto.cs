/*
 * Data shapes for album configuration and album rewards: an album holds sets, a set holds cards,
 * and rewards carry a value plus bundle rewards keyed by skuId.
 */
using System;

namespace BRITEVEX.SlotoCards.API.Model.Dto
{
	/// <summary> Sloto-card album DTO. </summary>
	public class AlbumDto
	{
		public int id;
		public string name;
		public SetDto[] sets;
		public string imageUrl;
		public string titleLogoUrl;
		public bool craftingAvailable;
	}

	public class AlbumRewardDto
	{
		public int id;
		public SetRewardDto[] sets;
		public double reward;
		public int albumSetBenefitPercent;
		public SlotoCardsBundleRewardDto[] bundleRewards;

		/// <summary>
		/// Builds a reward with zero amounts and empty arrays for the given album id, so callers
		/// can read sets and bundleRewards without null checks.
		/// </summary>
		public static AlbumRewardDto GetEmpty(int albumId)
		{
			return new AlbumRewardDto
			{
				id = albumId,
				sets = Array.Empty<SetRewardDto>(),
				reward = 0,
				albumSetBenefitPercent = 0,
				bundleRewards = Array.Empty<SlotoCardsBundleRewardDto>()
			};
		}
	}

	public class SetDto
	{
		public string titleLogoUrl;
		public string backgroundUrl;
		public int id;
		public string imageUrl;
		public string name;
		public CardDto[] cards;
		/// <summary>
		/// An int, not a string like the URL fields.
		/// </summary>
		public int cardFrameColor;
		public bool branded;
	}

	public class SetRewardDto
	{
		public int id;
		public double reward;
		public SlotoCardsBundleRewardDto[] bundleRewards;
	}

	public class SlotoCardsBundleRewardDto
	{
		public int skuId;
		public double value;
	}
}
