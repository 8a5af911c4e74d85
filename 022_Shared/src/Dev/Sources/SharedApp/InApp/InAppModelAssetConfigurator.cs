/*
 * Overlays asset-supplied values onto in-app message models. For each model with an AssetId, it
 * creates a composer for that id. The composer replaces those of twelve data fields whose keys
 * appear in the asset dictionary, and the model's Url is then set from the data. Models without an
 * AssetId are logged and kept unchanged. The output keeps the input's order and count.
 */
using System.Collections.Generic;
using BRITEVEX.InApp.API.Model;
using XLog;

namespace BRITEVEX.Shared.InApp
{
	public class InAppModelAssetConfigurator : IInAppModelAssetConfigurator
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("InAppModelAssetConfigurator");
		private readonly InAppModelComposer.Factory _modelComposerFactory;
		/// <summary>
		/// Each name below is the suffix of a dictionary key; the composer puts the model's AssetId
		/// in front of it.
		/// </summary>
		private const string AssetUrlName = "content_url";
		private const string AssetBackgroundName = "background_url";
		private const string AssetImageUrlName = "image_url";
		private const string AssetAdaptiveVideoUrlName = "adaptive_video_url";
		private const string AssetTimerTextName = "timer_text";
		private const string AssetFinePrintName = "fine_print_text";
		private const string AssetVersionUpdateNotificationTextName = "upgrade_version_text";
		private const string AssetTitleName = "title";
		private const string AssetReadMoreTextName = "read_more_text";
		private const string AssetLinkName = "read_more_link_url";
		private const string AssetLinkTitleName = "read_more_link_title";
		private const string AssetTosUrlName = "terms_of_service_link";

		public InAppModelAssetConfigurator(InAppModelComposer.Factory modelComposerFactory)
		{
			_modelComposerFactory = modelComposerFactory;
		}

		public UserMessageModel[] Configure(UserMessageModel[] inappModels, Dictionary<string, string> assetValues)
		{
			// With an empty dictionary, the same array instance is returned, not a copy.
			if (assetValues.Count == 0)
			{
				return inappModels;
			}

			var configuredModels = new List<UserMessageModel>(inappModels.Length);
			foreach (var model in inappModels)
			{
				var data = model.Data;
				if (!string.IsNullOrEmpty(data.AssetId))
				{
					// The composer builds keys as AssetId_name. For example, AssetId promo1 with
					// content_url gives the key promo1_content_url.
					var composer = _modelComposerFactory(data.AssetId, assetValues);
					composer.TryUpdateField(ref data.Url, AssetUrlName);
					composer.TryUpdateField(ref data.Background, AssetBackgroundName);
					composer.TryUpdateField(ref data.ImageUrl, AssetImageUrlName);
					composer.TryUpdateField(ref data.AdaptiveVideoUrl, AssetAdaptiveVideoUrlName);
					composer.TryUpdateField(ref data.TimerText, AssetTimerTextName);
					composer.TryUpdateField(ref data.FinePrint, AssetFinePrintName);
					composer.TryUpdateField(ref data.VersionUpdateNotificationText, AssetVersionUpdateNotificationTextName);
					composer.TryUpdateField(ref data.Title, AssetTitleName);
					composer.TryUpdateField(ref data.ReadMoreText, AssetReadMoreTextName);
					composer.TryUpdateField(ref data.Link, AssetLinkName);
					composer.TryUpdateField(ref data.LinkTitle, AssetLinkTitleName);
					composer.TryUpdateField(ref data.TosUrl, AssetTosUrlName);
					// Poll messages take their Url from the background value and every other type
					// takes it from data.Url, which may just have been replaced.
					model.Url = model.ContentType == MessageContentType.Poll ? data.Background : data.Url;
				}
				else
				{
					Log.Warn($"Not found asset id for an inapp with id = {model.Id}.");
				}

				configuredModels.Add(model);
			}

			return configuredModels.ToArray();
		}
	}
}
