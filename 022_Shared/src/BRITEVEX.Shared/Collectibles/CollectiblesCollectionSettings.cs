/*
 * Describes one collectibles collection by id, album ids and branded-set ids, and can only be
 * created through the nested fluent Builder because the constructor is private. The constructor
 * keeps the builder's arrays by reference, so later changes to those arrays show through.
 */
using Linq.Extras;
using System;

namespace BRITEVEX.Shared.Collectibles
{
	public class CollectiblesCollectionSettings
	{
		public readonly int Id;
		public readonly int[] AlbumIds;
		public readonly int[] BrandedSetIds;

		public int FirstAlbumId  => GetAlbumId( 0 );
		public int SecondAlbumId => GetAlbumId( 1 );
		public int ThirdAlbumId  => GetAlbumId( 2 );
		public int FourthAlbumId => GetAlbumId( 3 );
		public int LastAlbumId   => GetAlbumId( 3 );

		private CollectiblesCollectionSettings( Builder builder )
		{
			Id = builder.Id;
			AlbumIds = builder.AlbumIds;
			BrandedSetIds = builder.BrandedSetIds;
		}

		/// <summary>
		/// Any exception, such as an index past the end or a null array, yields -1. For example,
		/// with albums 1, 2, 3, FourthAlbumId returns -1.
		/// </summary>
		private int GetAlbumId( int index )
		{
			try
			{
				return AlbumIds[index];
			}
			catch( Exception )
			{
				return -1;
			}
		}

		public bool ContainsAlbumId( int albumId )
		{
			// A null array leaves indexOf null and a missing id gives -1, and both mean false.
			int? indexOf = AlbumIds?.IndexOf( albumId );
			return ( indexOf != -1 ) && ( indexOf != null );
		}

		public bool ContainsBrandedSetId( int setId )
		{
			int? indexOf = BrandedSetIds?.IndexOf( setId );
			return ( indexOf != -1 ) && ( indexOf != null );
		}

		public class Builder
		{
			public int Id { get; private set; }
			public int[] AlbumIds { get; private set; }
			public int[] BrandedSetIds { get; private set; }

			public Builder WithId( int id )
			{
				Id = id;
				return this;
			}

			public Builder WithAlbumIds( int[] albumIds )
			{
				AlbumIds = albumIds;
				return this;
			}

			public Builder WithBrandedSetIds( int[] setIds )
			{
				BrandedSetIds = setIds;
				return this;
			}

			public CollectiblesCollectionSettings Build()
			{
				return new CollectiblesCollectionSettings( this );
			}
		}
	}
}
