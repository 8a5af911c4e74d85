/*
 * Holds the fixed catalogue of card collections and their albums, plus settings read from dynamic
 * config. The static Collections table defines collections 0, 1 and 2 with album ids 1 to 11 and
 * their branded set ids. The named static fields and the puzzle checks are resolved from that
 * table. Each instance reads the gift notification timeout, the cache id, the image base path and
 * the triggers asset id from config, and composes the crafting video URL from them.
 */
using System;
using System.Linq;
using BRITEVEX.DynamicConfigConstants;

namespace BRITEVEX.Shared.Collectibles.Settings
{
	public class CollectiblesSettings
	{
		/// <summary>
		/// Custom TimeSpan format of minutes, seconds and milliseconds; text such as "00:20.000"
		/// means 20 seconds.
		/// </summary>
		private const string TimeSpanFormat = @"mm\:ss\.fff";

		public const int FirstAlbumId = 1;
		public const int SecondAlbumId = 2;
		public const int CraftingWheelSectorsCount = 12;

		public const int EmptyCollectionId = -1;
		public const int StartCollectionId = 0;
		public const int FirstCollectionId = 1;
		public const int SecondCollectionId = 2;
		public const int LastCollectionId = 3;

		/// <summary>
		/// These match FirstCollection's albums at positions 1, 2 and 3, which hold ids 5, 6 and 7.
		/// </summary>
		[Obsolete("Use FirstCollection.SecondAlbumId instead")]
		public const int Collection2018SecondAlbumId = 5;

		[Obsolete("Use FirstCollection.ThirdAlbumId instead")]
		public const int Collection2018ThirdAlbumId = 6;

		[Obsolete("Use FirstCollection.LastAlbumId instead")]
		public const int Collection2018LastAlbumId = 7;

		public readonly TimeSpan GiftNotificationTimeout;
		public readonly int CollectiblesCacheId;
		public readonly string ImagesUrlBase;

		public string TriggersAssetsId { get; }

		public const string GalleryVideoTutorialFile = "gallery_video_tutorial.bik";
		public const string CraftingVideoTutorialFile = "crafting_video_tutorial.bik";
		public readonly string CraftingVideoUrl;

		/// <summary>
		/// Must stay above the fields that follow: static initializers run in textual order, and
		/// Collection() reads this array.
		/// </summary>
		private static readonly CollectiblesCollectionSettings[] Collections = new CollectiblesCollectionSettings[]
		{
			new CollectiblesCollectionSettings.Builder()
				.WithId(StartCollectionId)
				.WithAlbums(new[]
				{
					new CollectiblesAlbumSettings.Builder()
						.WithId(1)
						.Build(),
					new CollectiblesAlbumSettings.Builder()
						.WithId(2)
						.Build(),
					new CollectiblesAlbumSettings.Builder()
						.WithId(3)
						.Build()
				})
				.Build(),
			new CollectiblesCollectionSettings.Builder()
				.WithId(FirstCollectionId)
				.WithAlbums(new[]
				{
					new CollectiblesAlbumSettings.Builder()
						.WithId(4)
						.Build(),
					new CollectiblesAlbumSettings.Builder()
						.WithId(5)
						.Build(),
					new CollectiblesAlbumSettings.Builder()
						.WithId(6)
						.Build(),
					new CollectiblesAlbumSettings.Builder()
						.WithId(7)
						.WithBrandedSetIds(new[] {110})
						.Build()
				})
				.Build(),
			new CollectiblesCollectionSettings.Builder()
				.WithId(SecondCollectionId)
				.WithAlbums(new[]
				{
					new CollectiblesAlbumSettings.Builder()
						.WithId(8)
						.WithBrandedSetIds(new[] {114, 120, 125})
						.Build(),
					new CollectiblesAlbumSettings.Builder()
						.WithId(9)
						.WithBrandedSetIds(new[] {142})
						.Build(),
					new CollectiblesAlbumSettings.Builder()
						.WithId(10)
						.WithBrandedSetIds(new[] {147, 148, 149})
						.Build(),
					new CollectiblesAlbumSettings.Builder()
						.WithId(11)
						.WithBrandedSetIds(new[] {168, 169, 170})
						.Build()
				})
				.Build(),
		};

		/// <summary>
		/// No entry exists for LastCollectionId, so only ids 0 to 2 resolve.
		/// </summary>
		public static readonly CollectiblesCollectionSettings StartCollection = Collection(StartCollectionId);
		public static readonly CollectiblesCollectionSettings FirstCollection = Collection(FirstCollectionId);
		public static readonly CollectiblesCollectionSettings SecondCollection = Collection(SecondCollectionId);

		public static bool IsPuzzleSet(int setId)
		{
			// The puzzle sets are those of albums 10 and 11. For example, set 148 is in album 10
			// and gives true, while set 110, which belongs to album 7, gives false.
			return SecondCollection.ThirdAlbum.HasBrandedSetId(setId) ||
				   SecondCollection.FourthAlbum.HasBrandedSetId(setId);
		}

		private static CollectiblesCollectionSettings Collection(int collectionId)
		{
			// Returns null rather than an Empty collection when no entry has the id.
			return Collections.FirstOrDefault(c => c.Id == collectionId);
		}

		public static bool IsPuzzleAlbum(int albumId)
		{
			return SecondCollection.ThirdAlbum.IsThisAlbum(albumId) || SecondCollection.FourthAlbum.IsThisAlbum(albumId);
		}

		public CollectiblesSettings(DynamicConfig.IDynamicConfig dynamicConfig)
		{
			// If the key is absent or fails to parse, the timeout falls back to 20000 ms (20
			// seconds).
			if (!dynamicConfig.TryGetTimeSpan("collectibles:gift_notification_timeout", TimeSpanFormat,
				out GiftNotificationTimeout))
				GiftNotificationTimeout = TimeSpan.FromMilliseconds(20000);

			CollectiblesCacheId = dynamicConfig.Get<int>("other:collectibles_cache_id");
			ImagesUrlBase = dynamicConfig.Get<string>("stage_data:collectibles_image_path");
			// For example, base "X" and cache id 7 give "X/crafting_video_tutorial.bik?cache=7",
			// so a new cache id gives a new URL.
			CraftingVideoUrl = $"{ImagesUrlBase}/{CraftingVideoTutorialFile}?cache={CollectiblesCacheId}";

			TriggersAssetsId = dynamicConfig.Get<string>("collectibles:triggers_assets_id");
		}
	}
}
