/*
 * Builds the three fixed tooltip asset URLs for the Ace feature from the collectibles settings. It
 * builds them once, in the constructor, so they stay fixed for the object's lifetime and later
 * settings changes are not picked up.
 */
using BRITEVEX.Shared.Collectibles.Settings;

namespace BRITEVEX.Shared.Collectibles {
    public class AceTooltipUrlResolver {
        private const string VideoFile = "AceHowto.bik";
        private const string VideoBackgroundFile = "AceTooltipTop.png";
        private const string ScrollBackgroundFile = "AceTooltipScroll.jpg";

        private readonly int _cacheId;
        private readonly string _imageUrlBase;

        public string VideoUrl { get; }
        public string VideoBackgroundUrl { get; }
        public string ScrollBackgroundUrl { get; }

        public AceTooltipUrlResolver(CollectiblesSettings collectiblesSettings) {
            _cacheId = collectiblesSettings.CollectiblesCacheId;
            _imageUrlBase = collectiblesSettings.ImagesUrlBase;

            VideoUrl = GetUrl(VideoFile);
            VideoBackgroundUrl = GetUrl(VideoBackgroundFile);
            ScrollBackgroundUrl = GetUrl(ScrollBackgroundFile);
        }

        /// <summary>
        /// Example: base "B" and cache id 7 give "B/ace/tooltip/AceHowto.bik?cache=7". A base that
        /// ends in a slash yields a doubled slash.
        /// </summary>
        private string GetUrl(string fileName) {
            string aceTooltipUrlBase = _imageUrlBase + "/ace/tooltip/";
            return string.Format("{0}{1}?cache={2}", aceTooltipUrlBase, fileName, _cacheId);
        }
    }
}
