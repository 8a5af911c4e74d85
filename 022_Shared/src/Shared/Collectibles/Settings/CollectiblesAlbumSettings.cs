/*
 * Describes one album as an id plus the ids of its branded sets, built through the nested Builder.
 * A default builder gives Id EmptyAlbumId (-1) and an empty set array; that is what the static
 * Empty instance holds and what IsEmpty checks for.
 */
using System;
using Linq.Extras;

namespace BRITEVEX.Shared.Collectibles.Settings
{
	public class CollectiblesAlbumSettings
	{
		public bool IsEmpty => Id == EmptyAlbumId;

		public bool HasBrandedSetId(int setId)
		{
			// Linear search through the array; a null array counts as no match.
			return BrandedSetIds != null && BrandedSetIds.IndexOf(setId) != -1;
		}

		public bool IsThisAlbum(int albumId)
		{
			return albumId == Id;
		}

		public static readonly CollectiblesAlbumSettings Empty = new Builder().Build();

		public const int EmptyAlbumId = -1;
			
		public readonly int Id;
		public readonly int[] BrandedSetIds;

		private CollectiblesAlbumSettings(Builder builder)
		{
			Id = builder.Id;
			// Keeps the builder's array reference instead of copying it.
			BrandedSetIds = builder.BrandedSetIds;
		}

		public class Builder
		{
			public int Id { get; private set; }

			public int[] BrandedSetIds { get; private set; }

			public Builder()
			{
				Id = EmptyAlbumId;
				BrandedSetIds = Array.Empty<int>();
			}

			public Builder WithId(int id)
			{
				Id = id;
				return this;
			}

			public Builder WithBrandedSetIds(int[] setIds)
			{
				BrandedSetIds = setIds;
				return this;
			}

			public CollectiblesAlbumSettings Build()
			{
				return new CollectiblesAlbumSettings(this);
			}
		}
	}
}
