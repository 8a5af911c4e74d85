/*
 * Builds image and video URLs for the collectibles feature by joining a configured images base, a
 * relative path and a suffix chosen by image kind and screen shape. Template getters pass
 * server-supplied templates through HandleBaseLink, which removes any absolute prefix up to
 * /collectibles and prepends the base. Id getters assemble folder, file-name template and
 * extension directly. Every getter that builds a URL hands it to UrlWithCache from
 * ImageUrlResolverBase, which also receives the cache id from the settings. Screen shape comes
 * from the base's IsRatio4x3: cover suffixes are fixed once in the constructor, while the other
 * getters read it on each call.
 */
using JetBrains.Annotations;
using Linq.Extras;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Collectibles.Settings;

namespace BRITEVEX.Shared.Collectibles
{
    public class SlotoCardsUrlResolver : ImageUrlResolverBase
    {
        #region Константы
        //suffix for URL links to images: _big_on.png, _big_off.png, _small_on.png или _small_off.png.
        //on - on - элемент открыт,
        //off - off - элемент закрыт.
        //для одной и той же карты на это отдеьные варианты png
        private const string BigAvailableUrlPostfix = "_big_on.png";
        private const string BigAbsentUrlPostfix = "_big_off.png";
        private const string SmallAvailableUrlPostfix = "_small_on.png";
        private const string SmallAbsentUrlPostfix = "_small_off.png";
        private const string PuzzleUrlPostfix = "_puzzle.png";
        /// <summary>
        /// The mobile and 4:3 suffixes are picked per call by IsRatio4x3 in the set, album,
        /// crafting and prize getters.
        /// </summary>
        private const string MobileImageUrlPostfix = "_mob.png";
        private const string Ratio4x3ImageUrlPostfix = "_ipad.png";

        /// <summary>
        /// Branded postfixes have no extension. They are appended to the template before
        /// HandleBaseLink, and an image suffix is added afterwards.
        /// </summary>
        private const string BrandedActivePostfix = "_branded_in_progress";
        private const string BrandedCompletedPostfix = "_branded_completed";
        

        /// <summary>
        /// The cover suffixes are not used directly. InitCoverUrlPostfix copies one of each pair
        /// into the cover fields below.
        /// </summary>
        private const string MobileOpeningOutsideCoverUrlPostfix = "_opening_outside_mob.png";
        private const string Ratio4x3OpeningOutsideCoverUrlPostfix = "_opening_outside_ipad.png";

        private const string MobileClosingOutsideCoverUrlPostfix = "_closing_outside_mob.png";
        private const string Ratio4x3ClosingOutsideCoverUrlPostfix = "_closing_outside_ipad.png";

        private const string MobileClosingInsideCoverUrlPostfix = "_closing_inside_mob.png";
        private const string Ratio4x3ClosingInsideCoverUrlPostfix = "_closing_inside_ipad.png";

        private const string CraftingArchiveMobileImageUrlPostfix = "_wos_archive_mob.jpg";
        private const string CraftingArchiveRatio4x3ImageUrlPostfix = "_wos_archive_ipad.jpg";

        //url address postfix для обложек: "_opening_outside_mob.png" или "_closing_outside_mob.png", или "_closing_inside_mob.png", или в сеттингах постфиксх Ratio4x3*
        private string OpeningOutsideCoverUrlPostfix;
        /// <summary>
        /// Assigned only in InitCoverUrlPostfix, so they keep the screen shape seen at
        /// construction.
        /// </summary>
        private string ClosingOutsideCoverUrlPostfix;
        private string ClosingInsideCoverUrlPostfix;

        //fixed "assets" like images
        private const string BaseEnd = "/collectibles";
        /// <summary>
        /// The folder constants are appended to _imagesUrlBase by the id getters. BaseEnd is only
        /// the marker at which HandleBaseLink cuts.
        /// </summary>
        private const string GalleryFolder = "/gallery";
        private const string PrizesFolder = "/prizes";
        private const string CollectionFolder = "/collection";
        private const string AlbumFolder = "/album";
        private const string GalleryAlbumTemplate = "/galleryAlbumCover_";
        private const string SetBrandedBadgeTemplate = "/setBrandedBadge_";
        private const string PrizesBrandedBadgeTemplate = "/prizesBrandedBadge_";
        private const string GalleryBackgroundTemplate = "/galleryBackground_";
        private const string CollectionCommonBackgroundTemplate = "/collectionCommonBackground";
        private const string AlbumPrizImageTemplate = "/albumPrizesBackground_";
        private const string CollectionCraftingBackgroundTemplate = "/collectionWosBackground";

        private const string PngExtension = ".png";
        private const string JpgExtension = ".jpg";

        /// <summary>
        /// Turns an index into an underscore suffix, e.g. 2 becomes _2.
        /// </summary>
        private const string IndexFormat = "_{0}";
        #endregion

        /// <summary>
        /// Prefix of every URL this class builds, read from CollectiblesSettings.ImagesUrlBase.
        /// </summary>
        [NotNull]
        private readonly string _imagesUrlBase;

        /// <summary>
        /// The base constructor runs first with the screen settings and cache id. By the time
        /// InitCoverUrlPostfix reads IsRatio4x3, the base has been set up.
        /// </summary>
        public SlotoCardsUrlResolver(ScreenSettings screenSettings, CollectiblesSettings collectiblesSettings) : base(screenSettings, collectiblesSettings.CollectiblesCacheId)
        {
            _imagesUrlBase = collectiblesSettings.ImagesUrlBase;
            InitCoverUrlPostfix();
        }

        private void InitCoverUrlPostfix()
        {
            // The three cover fields are switched together, so they always refer to the same
            // screen shape.
            if (IsRatio4x3)
            {
                OpeningOutsideCoverUrlPostfix = Ratio4x3OpeningOutsideCoverUrlPostfix;
                ClosingOutsideCoverUrlPostfix = Ratio4x3ClosingOutsideCoverUrlPostfix;
                ClosingInsideCoverUrlPostfix = Ratio4x3ClosingInsideCoverUrlPostfix;
            }
            else
            {
                OpeningOutsideCoverUrlPostfix = MobileOpeningOutsideCoverUrlPostfix;
                ClosingOutsideCoverUrlPostfix = MobileClosingOutsideCoverUrlPostfix;
                ClosingInsideCoverUrlPostfix = MobileClosingInsideCoverUrlPostfix;
            }
        }

        /// <summary>
        /// Сборка шаблонного URL фона сета
        /// </summary>
        /// <param name="template">Шаблонный URL</param>
        /// <returns>Результирующий URL</returns>
        /// 
        //for set in small card - same as album !
        public string GetBackgroundOfSet(string template)
        {
            // A template failing IsNullOrEmpty yields an empty string and skips both
            // HandleBaseLink and UrlWithCache. The other template getters follow the same rule.
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            // Example: template /sets/s1 on a non-4:3 screen gives _imagesUrlBase +
            // /sets/s1_mob.png before the cache step.
            string url = handledBaseLink + (IsRatio4x3 ? Ratio4x3ImageUrlPostfix : MobileImageUrlPostfix);
            return UrlWithCache(url);
        }

        /// <summary>
        /// Сборка шаблонного URL бренд-логотипа альбома
        /// </summary>
        /// <param name="template">Шаблонный URL</param>
        /// <param name="isCompleted">Признак завершенного сбора</param>
        /// <returns>Результирующий URL</returns>
        public string GetBrandedAlbumLogoUrl(string template, bool isCompleted)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            // The completion postfix is added before HandleBaseLink, so it becomes part of the
            // relative path. Template t with isCompleted true yields base +
            // t_branded_completed_mob.png.
            var isCompletedPostfix = isCompleted ? BrandedCompletedPostfix : BrandedActivePostfix;
            var handledBaseLink = HandleBaseLink(template + isCompletedPostfix);
            // Album logos take the mobile suffix whatever IsRatio4x3 says, unlike set logos.
            string url = handledBaseLink + MobileImageUrlPostfix;
            return UrlWithCache(url);
        }
        
        /// <summary>
        /// Сборка шаблонного URL бренд-логотипа сета
        /// </summary>
        /// <param name="template">Шаблонный URL</param>
        /// <param name="isCompleted">Признак завершенного сбора</param>
        /// <returns>Результирующий URL</returns>
        public string GetBrandedSetLogoUrl(string template, bool isCompleted)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var isCompletedPostfix = isCompleted ? BrandedCompletedPostfix : BrandedActivePostfix;
            var handledBaseLink = HandleBaseLink(template + isCompletedPostfix);   
            // Same as the album logo, except that this suffix follows IsRatio4x3.
            string url = handledBaseLink + (IsRatio4x3 ? Ratio4x3ImageUrlPostfix : MobileImageUrlPostfix);
            return UrlWithCache(url);
        }

        /// <summary>
        /// Получить шаблонный URL бренд-логотипа сета
        /// </summary>
        /// <returns>URL</returns> 
        public string GetBadgeLinkForSetLogo(int albumId, int setIndex)
        {
            // Built without HandleBaseLink. Example: albumId 7 and setIndex 2 give base +
            // /album/setBrandedBadge_7_2.png.
            string baseFolderPath = _imagesUrlBase + AlbumFolder;
            string fileNamePath = SetBrandedBadgeTemplate + albumId + string.Format(IndexFormat, setIndex) + PngExtension;

            string url = baseFolderPath + fileNamePath;
            return UrlWithCache(url);
        }
        
        public string GetTutorialVideoLink()
        {
            // The fixed path has no scheme, so HandleBaseLink only prepends _imagesUrlBase, and no
            // suffix is added.
            string handledBaseLink = HandleBaseLink( "/gallery_video_tutorial.bik");
            return UrlWithCache(handledBaseLink);
        }

        /// <summary>
        /// Сборка URL фона альбома
        /// </summary>
        /// <param name="template">Шаблонный URL</param>
        /// <returns>Результирующий URL</returns>
        public string GetBackgroundOfAlbum(string template)
        {
            // Album and set backgrounds share one naming scheme, so this delegates and inherits
            // the empty-template rule.
            return GetBackgroundOfSet(template);
        }

        public string GetBackgroundOfCrafting(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            // Crafting archive backgrounds use .jpg suffixes, unlike the .png suffixes of set and
            // album backgrounds.
            string url = handledBaseLink + (IsRatio4x3 ? CraftingArchiveRatio4x3ImageUrlPostfix : CraftingArchiveMobileImageUrlPostfix);
            return UrlWithCache(url);
        }

        /// <summary>
        /// Сборка URL внешней обложки альбома, которую видит пользователь при открытии альбома
        /// </summary>
        /// <param name="template">Шаблонный URL</param>
        /// <returns>Результирующий URL</returns>
        public string GetOpeningCoverOfAlbum(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            // Uses the cover field fixed at construction instead of checking IsRatio4x3 again. The
            // two closing-cover getters below do the same.
            string url = handledBaseLink + OpeningOutsideCoverUrlPostfix;
            return UrlWithCache(url);
        }

        /// <summary>
        /// Сборка URL внутренней обложки альбома, закрывающейся вместе с внешней обложкой
        /// </summary>
        /// <param name="template">Шаблонный URL</param>
        /// <returns>Результирующий URL</returns>
        public string GetClosingInsideCoverOfAlbum(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            string url = handledBaseLink + ClosingInsideCoverUrlPostfix;
            return UrlWithCache(url);
        }

        /// <summary>
        /// Сборка URL внешней обложки альбома, которую видит пользователь при закрытии альбома
        /// </summary>
        /// <param name="template">Шаблонный URL</param>
        /// <returns>Результирующий URL</returns>
        public string GetClosingOutsideCoverOfAlbum(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            string url = handledBaseLink + ClosingOutsideCoverUrlPostfix;
            return UrlWithCache(url);
        }

        /// <summary>
        /// Сборка URL картинки карты
        /// </summary>
        /// <param name="template">Шаблонный URL</param>
        /// <returns>Результирующий URL</returns>
        public string GetBigAvailableImageUrl(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            // Card images take a fixed suffix whatever the screen shape. The big, small and puzzle
            // getters differ only in that suffix.
            string url = handledBaseLink + BigAvailableUrlPostfix;
            return UrlWithCache(url);
        }

        public string GetBigAbsentImageUrl(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            string url = handledBaseLink + BigAbsentUrlPostfix;
            return UrlWithCache(url);
        }

        public string GetSmallAvailableImageUrl(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            string url = handledBaseLink + SmallAvailableUrlPostfix;
            return UrlWithCache(url);
        }

        public string GetPuzzleImageUrl(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            string url = handledBaseLink + PuzzleUrlPostfix;
            return UrlWithCache(url);
        }

        public string GetSmallAbsentImageUrl(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            string url = handledBaseLink + SmallAbsentUrlPostfix;
            return UrlWithCache(url);
        }

        public string GetAcePrizeImageUrl(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            // Adds just the extension, e.g. template /prizes/a gives base + /prizes/a.png.
            string url = handledBaseLink + PngExtension;
            return UrlWithCache(url);
        }

        public string GetImageUrlWithMobileUrlPostfix(string template)
        {
            if (template.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var handledBaseLink = HandleBaseLink(template);
            // Always takes the mobile suffix, whatever IsRatio4x3 says.
            string url = handledBaseLink + MobileImageUrlPostfix;
            return UrlWithCache(url);
        }
        
        public string GetCoverLinkForGalleryAlbum(int albumId)
        {
            string baseFolderPath = _imagesUrlBase + GalleryFolder;
            // Example: albumId 5 gives base + /gallery/galleryAlbumCover_5.png.
            string fileNamePath = GalleryAlbumTemplate + albumId + PngExtension;
            
            string url = baseFolderPath + fileNamePath;
            return UrlWithCache(url);
        }

        public string GetBadgeLinkForPrizes(int albumId, int prizeIndex)
        {
            string baseFolderPath = _imagesUrlBase + PrizesFolder;
            // Example: albumId 5 and prizeIndex 0 give base + /prizes/prizesBrandedBadge_5_0.png.
            string fileNamePath = PrizesBrandedBadgeTemplate + albumId + string.Format(IndexFormat, prizeIndex) + PngExtension;
            
            string url = baseFolderPath + fileNamePath;
            return UrlWithCache(url);
        }

        public string GetBackgroundLinkForGallery(int collectionId)
        {
            string baseFolderPath = _imagesUrlBase + GalleryFolder;
            // Uses .jpg here. Example: collectionId 3 gives base +
            // /gallery/galleryBackground_3.jpg.
            string fileNamePath = GalleryBackgroundTemplate + collectionId + JpgExtension;

            string url = baseFolderPath + fileNamePath;
            return UrlWithCache(url);
        }
        
        public string GetAlbumPrizesImageLink(int albumId)
        {
            string baseFolderPath = _imagesUrlBase + PrizesFolder;
            string fileNamePath = AlbumPrizImageTemplate + albumId;
            // The suffix supplies both the shape part and the extension. Example: albumId 4 on a
            // 4:3 screen gives base + /prizes/albumPrizesBackground_4_ipad.png.
            string fileNameSuffix = IsRatio4x3 ? Ratio4x3ImageUrlPostfix : MobileImageUrlPostfix;
            
            string url = baseFolderPath + fileNamePath + fileNameSuffix;
            return UrlWithCache(url);
        }

        public string GetCollectionCommonBackgroundLink()
        {
            // Takes no id, so every call builds the same path before the cache step.
            // GetCollectionCraftingBackgroundLink works the same way with its own file name.
            string baseFolderPath = _imagesUrlBase + CollectionFolder;
            string fileName = CollectionCommonBackgroundTemplate + JpgExtension;
            
            string url = baseFolderPath + fileName;
            return UrlWithCache(url);
        }
        
        public string GetCollectionCraftingBackgroundLink()
        {
            string baseFolderPath = _imagesUrlBase + CollectionFolder;
            string fileName = CollectionCraftingBackgroundTemplate + JpgExtension;
            
            string url = baseFolderPath + fileName;
            return UrlWithCache(url);
        }

        public string HandleBaseLink(string urlFromConfigurationResponse)
        {
            //hack: ugly, deprecated way to get image relative path
            var urlToRelative = urlFromConfigurationResponse;
            if (urlFromConfigurationResponse.IndexOf("http://") != -1 || urlFromConfigurationResponse.IndexOf("https://") != -1)
            {
                // IndexOf finds the first /collectibles, so any later occurrence of that segment
                // stays in the relative path.
                int endBaseLinkIndex = urlFromConfigurationResponse.IndexOf(BaseEnd) + BaseEnd.Length;
                urlToRelative = urlFromConfigurationResponse.Substring(endBaseLinkIndex);
            }

            return _imagesUrlBase + urlToRelative;
        }
    }
}
