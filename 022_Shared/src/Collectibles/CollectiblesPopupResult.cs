/*
 * Closed set of results a collectibles popup can return when it closes, each wrapping one
 * CollectiblesResultAction. The private constructor leaves the static instances as the only
 * values. Equals is not overridden, so two results are equal only when they are the same instance,
 * and with shared instances that matches comparing Action.
 */
namespace BRITEVEX.Shared.Collectibles
{
    /// <summary>
    /// Класс с результатами закрытия поп-апов коллекционки
    /// </summary>
    public class CollectiblesPopupResult
    {
        public readonly CollectiblesResultAction Action;

        /// <summary>
        /// Private, so no result can exist beyond the twelve shared instances below.
        /// </summary>
        private CollectiblesPopupResult(CollectiblesResultAction action) => Action = action;

        public static readonly CollectiblesPopupResult Nothing = new CollectiblesPopupResult(CollectiblesResultAction.Nothing);
        public static readonly CollectiblesPopupResult BackToAlbums = new CollectiblesPopupResult(CollectiblesResultAction.BackToAlbums);
        public static readonly CollectiblesPopupResult CloseAll = new CollectiblesPopupResult(CollectiblesResultAction.CloseAll);
        public static readonly CollectiblesPopupResult ShowRules = new CollectiblesPopupResult(CollectiblesResultAction.ShowRules);
        public static readonly CollectiblesPopupResult ShowPrizes = new CollectiblesPopupResult(CollectiblesResultAction.ShowPrizes);
        public static readonly CollectiblesPopupResult ShowHistory = new CollectiblesPopupResult(CollectiblesResultAction.ShowHistory);
        public static readonly CollectiblesPopupResult ShowCraftingPreview = new CollectiblesPopupResult(CollectiblesResultAction.ShowCraftingPreview);
        public static readonly CollectiblesPopupResult ShowNews = new CollectiblesPopupResult(CollectiblesResultAction.ShowNews);
        public static readonly CollectiblesPopupResult ShowArchive = new CollectiblesPopupResult(CollectiblesResultAction.ShowArchive);
        public static readonly CollectiblesPopupResult ShowGallery = new CollectiblesPopupResult(CollectiblesResultAction.ShowGallery);
        /// <summary>
        /// The two CloseAll variants carry their own actions, so a receiver can tell a plain
        /// close-all from one after a wild card or a package choice.
        /// </summary>
        public static readonly CollectiblesPopupResult CloseAllAfterWildCard = new CollectiblesPopupResult(CollectiblesResultAction.CloseAllAfterWildCard);
        public static readonly CollectiblesPopupResult CloseAllAfterChoosePackage = new CollectiblesPopupResult(CollectiblesResultAction.CloseAllAfterChoosePackage);
    }
}
