/*
 * Declares commands that apply dynamic assets to customizable views, either as media streams or as
 * texts, for one view or an array of views. Each command takes a strategy delegate of two ints
 * returning bool and a cancellation token, and reports a bool through its task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.DynamicAssets.API
{
    public interface IDynamicAssetsCustomizationCommand
    {
        /// <summary>
        /// The single-view forms take one asset id, the asset name array and one view; the Many
        /// forms below take arrays of ids and views instead.
        /// </summary>
        Task<bool> CustomizeAsMedia(string assetId, string[] assets, ICustomizableViewItem view, Func<int, int, bool> strategy, CancellationToken token);
        Task<bool> CustomizeAsTexts(string assetId, string[] assets, ICustomizableViewItem view, Func<int, int, bool> strategy, CancellationToken token);
        
        Task<bool> CustomizeManyAsMedia(string[] assetIds, string[] assets, ICustomizableViewItem[] views, Func<int, int, bool> strategy, CancellationToken token);
        Task<bool> CustomizeManyAsTexts(string[] assetIds, string[] assets, ICustomizableViewItem[] views, Func<int, int, bool> strategy, CancellationToken token);

        /// <summary>
        /// These forms take a high and a low priority asset id in place of one id; only media
        /// variants are declared, with no text counterpart.
        /// </summary>
        Task<bool> CustomizeManyAsMediaByPriority(string highPriorityAssetId, string lowPriorityAssetId, string[] assets, ICustomizableViewItem[] views,
            Func<int, int, bool> strategy, CancellationToken token);

        Task<bool> CustomizeAsMediaByPriority(string highPriorityAssetId, string lowPriorityAssetId, string[] assets, ICustomizableViewItem view,
            Func<int, int, bool> strategy, CancellationToken token);
    }
}
