/*
 * Holds collectibles constants, a static table of three collections with their album and
 * branded-set ids, and per-instance values read from dynamic config. Collection finds a collection
 * by id and returns null when none matches, as for EmptyCollectionId. The constructor reads the
 * gift timeout, cache id and image base path, then builds the crafting video URL from the last
 * two.
 */
using System;
using System.Linq;
using DynamicConfig;
using BRITEVEX.DynamicConfigConstants;

namespace BRITEVEX.Shared.Collectibles
{
	public class CollectiblesSettings
	{
		/// <summary>
		/// Declared before the static fields below because static initializers run in textual
		/// order; placed after them, Collection would search a null array and fail.
		/// </summary>
		private static readonly CollectiblesCollectionSettings[] Collections = new[]
		{
			new CollectiblesCollectionSettings.Builder()
				.WithId        ( 0           )
				.WithAlbumIds  ( new[]{ 1, 2, 3 } )
				.Build(),

			new CollectiblesCollectionSettings.Builder()
				.WithId        ( 1             )
				.WithAlbumIds  ( new[] { 4, 5, 6, 7 } )
				.WithBrandedSetIds( new[]{ 110 } )
				.Build(),

			new CollectiblesCollectionSettings.Builder()
				.WithId        ( 2             )
				.WithAlbumIds  ( new[] { 8, 9, 10, 11 } )
				.WithBrandedSetIds( new[]{ 114, 120, 125 } )
				.Build()
		};

		public static readonly CollectiblesCollectionSettings StartCollection  = Collection( StartCollectionId );
		public static readonly CollectiblesCollectionSettings FirstCollection  = Collection( FirstCollectionId );
		public static readonly CollectiblesCollectionSettings SecondCollection = Collection( SecondCollectionId );

		public static CollectiblesCollectionSettings Collection( int collectionId ) 
			=> Collections.FirstOrDefault( c => c.Id == collectionId );

		/// <summary>
		/// The colon and dot are escaped, so a config value such as 00:05.000 parses as five
		/// seconds.
		/// </summary>
		private const string TimeSpanFormat = "mm\\:ss\\.fff";

		public const int FirstAlbumId = 1;
		public const int SecondAlbumId = 2;

		public const int CraftingWheelSectorsCount = 12;

		public const int EmptyCollectionId = -1;
		public const int StartCollectionId = 0;
		public const int FirstCollectionId = 1;
		public const int SecondCollectionId = 2;

		[Obsolete( "Use FirstCollection.SecondAlbumId instead" )] 
		public const int Collection2018SecondAlbumId = 5;

		[Obsolete( "Use FirstCollection.ThirdAlbumId instead" )] 
		public const int Collection2018ThirdAlbumId  = 6;

		[Obsolete( "Use FirstCollection.LastAlbumId instead" )] 
		public const int Collection2018LastAlbumId   = 7;

		public const string GalleryVideoTutorialFile = "gallery_video_tutorial.bik";
		public const string CraftingVideoTutorialFile = "crafting_video_tutorial.bik";
		
		public readonly TimeSpan GiftNotificationTimeout;
		public readonly int CollectiblesCacheId;
		public readonly string ImagesUrlBase;
		public readonly string CraftingVideoUrl;
		
		public CollectiblesSettings( IDynamicConfig dynamicConfig )
		{
			// Falls back to 5000 ms when TryGetTimeSpan reports failure.
			if( !dynamicConfig.TryGetTimeSpan( "collectibles:gift_notification_timeout", TimeSpanFormat, out GiftNotificationTimeout ) )
				GiftNotificationTimeout = TimeSpan.FromMilliseconds( 5000 );

			CollectiblesCacheId = dynamicConfig.Get<int>( "other:collectibles_cache_id" );
			ImagesUrlBase = dynamicConfig.Get<string>( "stage_data:collectibles_image_path" );
			
			// Built only after both values are read; for example, base path P and cache id 7 give
			// P/crafting_video_tutorial.bik?cache=7.
			CraftingVideoUrl = $"{ImagesUrlBase}/{CraftingVideoTutorialFile}?cache={CollectiblesCacheId}";
		}
	}
}
