/*
 * Immutable reward record that can only be created through its nested Builder. A caller chains the
 * With methods to set sku, value, expiry, source and album id, then calls Build, whose private
 * constructor copies each builder property into a readonly field. A property never set keeps its
 * type's default, such as 0 for Value and AlbumId.
 */
using SYDENOR.Common.Model;

namespace BRITEVEX.SlotoCards.API.Model
{
	// This class contains what was granted in case of a full reward for completing a specific collectable Album
	public class RewardCollectionModel
	{
		/// <summary>
		/// All five fields are readonly, so an instance cannot change after Build.
		/// </summary>
		public readonly SkuId SkuId;
		public readonly double Value;
		public readonly double ExpirationTs;
		public readonly RewardSource RewardSource;
		public readonly int AlbumId;

		/*/ private constructor - instances are created with the Builder class /*/
		private RewardCollectionModel(Builder builder)
		{
			SkuId = builder.SkuId;
			Value = builder.Value;
			ExpirationTs = builder.ExpirationTs;
			RewardSource = builder.RewardSource;
			AlbumId = builder.AlbumId;
		}

		/*∆----------------------------------------------------------------------∆
		  |                                                                      |       
		  |                            BUILDER CLASS                             |
		  |                                                                      |
		  ∆----------------------------------------------------------------------∆*/

		public class Builder
		{
			public SkuId SkuId { get; private set; }
			public double Value { get; private set; }
			public double ExpirationTs { get; private set; }
			public RewardSource RewardSource { get; private set; }
			public int AlbumId { get; private set; }

			public Builder WithSkuId(SkuId skuId)
			{
				SkuId = skuId;
				return this;
			}

			/// <summary>
			/// Sets Value, despite the method's name.
			/// </summary>
			public Builder WithPrizeValue(double value)
			{
				Value = value;
				return this;
			}

			public Builder WithExpirationTs(double expirationTs)
			{
				ExpirationTs = expirationTs;
				return this;
			}

			public Builder WithRewardSource(RewardSource rewardSource)
			{
				RewardSource = rewardSource;
				return this;
			}

			public Builder WithAlbumId(int albumId)
			{
				AlbumId = albumId;
				return this;
			}

			/// <summary>
			/// Can be called more than once; each call makes a new instance from the builder's
			/// current values, and later With calls leave built instances as they were.
			/// </summary>
			public RewardCollectionModel Build()
			{
				return new RewardCollectionModel(this);
			}
		}
	}
}
