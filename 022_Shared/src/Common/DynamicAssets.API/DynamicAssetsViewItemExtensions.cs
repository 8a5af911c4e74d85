/*
 * Dispatches loaded assets to a view item's handlers, matching by asset name. Graphics go to the
 * stream handlers and texts to the string handlers, and names with no handler are ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BRITEVEX.DynamicAssets.API
{
    public static class DynamicAssetsViewItemExtensions
    {
        /// <summary>
        /// Only names listed in assetsTypes are tried, in that order, and each must be both loaded
        /// and have a graphic handler; loaded assets not named there are left alone.
        /// </summary>
        public static void HandleCustomGraphicAssets(this ICustomizableViewItem itemView, string[] assetsTypes, Dictionary<string, Stream> assetsList)
        {
            if (assetsList.Count > 0)
            {
                foreach (var assetType in assetsTypes)
                {
                    if (assetsList.Keys.Contains(assetType) &&
                        itemView.CustomGraphicAssetsHandlers.TryGetValue(assetType, out var handler))
                        handler.Invoke(assetsList[assetType]);
                }
            }
        }

        public static void HandleCustomGraphicAssets(this ICustomizableViewItem itemView, Dictionary<string, Stream> assetsList)
            => HandleCustomAssets(itemView.CustomGraphicAssetsHandlers, assetsList);

        public static void HandleCustomTexts(this ICustomizableViewItem itemView, Dictionary<string, string> assetsList)
            => HandleCustomAssets(itemView.CustomTextsAssetsHandlers, assetsList);

        /// <summary>
        /// Walks the loaded assets rather than the handlers, so a handler whose asset is absent is
        /// simply not called.
        /// </summary>
        public static void HandleCustomAssets<T>(Dictionary<string, Action<T>> handlers, Dictionary<string, T> assetsList)
        {
            if (assetsList.Count > 0)
            {
                foreach (var asset in assetsList)
                {
                    if (handlers.TryGetValue(asset.Key, out var handler))
                        handler(asset.Value);
                }
            }
        }
    }
}
