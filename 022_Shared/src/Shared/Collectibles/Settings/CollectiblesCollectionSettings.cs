/*
 * Holds the albums of one collection, keyed by album id, and answers id, branded-set and position
 * lookups over them. The constructor fills the dictionary from the builder's albums. Lookups that
 * find nothing return CollectiblesAlbumSettings.Empty rather than null, so callers can chain
 * IsEmpty or HasBrandedSetId without checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Shared.Collectibles.Settings
{
	public class CollectiblesCollectionSettings
	{
		public readonly int Id;

		/// <summary>
		/// Copies the dictionary's values into a new array on each access, so every positional
		/// lookup and every HasBrandedSetId scan makes a fresh copy.
		/// </summary>
		private CollectiblesAlbumSettings[] Albums => _albumsSettings.Values.ToArray();

		public CollectiblesAlbumSettings FirstAlbum => GetAlbumByIndex(0);
		public CollectiblesAlbumSettings SecondAlbum => GetAlbumByIndex(1);
		public CollectiblesAlbumSettings ThirdAlbum => GetAlbumByIndex(2);
		public CollectiblesAlbumSettings FourthAlbum => GetAlbumByIndex(3);

		/// <summary>
		/// Reads index 3, the same slot as FourthAlbum, so a collection with only three albums
		/// returns Empty here.
		/// </summary>
		public CollectiblesAlbumSettings LastAlbum => GetAlbumByIndex(3);
		public bool IsEmpty => Id == CollectiblesSettings.EmptyCollectionId;
		
		private readonly Dictionary<int, CollectiblesAlbumSettings> _albumsSettings = new Dictionary<int, CollectiblesAlbumSettings>();

		private CollectiblesCollectionSettings(Builder builder)
		{
			Id = builder.Id;
			BuildMapping(builder.Albums);
		}

		public bool HasAlbumId(int albumId)
		{
			// Unknown ids resolve to Empty, which reports IsEmpty and makes this return false.
			return !GetAlbumById(albumId).IsEmpty;
		}

		public bool HasBrandedSetId(int setId)
		{
			foreach (var album in Albums)
			{
				if (album.HasBrandedSetId(setId))
					return true;
			}
			return false;
		}

		private CollectiblesAlbumSettings GetAlbumByIndex(int index)
		{
			try
			{
				// An index past the end throws, and the exception is turned into Empty. For
				// example, FourthAlbum of a three-album collection gives Empty.
				return Albums[index];
			}
			catch (Exception)
			{
				return CollectiblesAlbumSettings.Empty;
			}
		}

		private CollectiblesAlbumSettings GetAlbumById(int id)
		{
			return _albumsSettings.TryGetValue(id, out var album) ? album : CollectiblesAlbumSettings.Empty;
		}

		private void BuildMapping(CollectiblesAlbumSettings[] albums)
		{
			if (!albums.IsNullOrEmpty())
			{
				// Dictionary.Add throws on a repeated album id, so duplicate ids make construction
				// fail.
				albums.Each(a => _albumsSettings.Add(a.Id, a));
			}
		}

		public class Builder
		{
			public int Id { get; private set; }

			public CollectiblesAlbumSettings[] Albums { get; private set; }

			public Builder()
			{
				Id = CollectiblesSettings.EmptyCollectionId;
				Albums = Array.Empty<CollectiblesAlbumSettings>();
			}

			public Builder WithId(int id)
			{
				Id = id;
				return this;
			}

			public Builder WithAlbums(CollectiblesAlbumSettings[] albums)
			{
				Albums = albums;
				return this;
			}

			public CollectiblesCollectionSettings Build()
			{
				return new CollectiblesCollectionSettings(this);
			}
		}
	}
}
