/*
 * Holds the constants and settings for the payment page facelift: static maps from SkuId to the
 * asset id strings for booster and main-benefit icons, a settings object that builds a tutorial
 * video URL from dynamic config, and a fixed list of bundle SkuId arrays plus a promo-code
 * animation duration in milliseconds.
 */
using System.Collections.Generic;
using DynamicConfig;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.API.Model
{
    public static class PaymentPageFaceliftDynamicAssetsIds
    {
        /// <summary>
        /// Being const, this value is copied into callers at compile time, while the other ids are
        /// static readonly fields read at run time.
        /// </summary>
        public const string ImageTitle = "titleImage";
        public static readonly string CoinsDenominations = "coins_item_";

        public static readonly string LevelboomItem = "level_boom_item";
        public static readonly string MegaBonanzaItem = "mega_bonanza_item";
        public static readonly string StarDiceItem = "star_dice_item";

        public static readonly string GemsDenominations = "gems_item_";

        /// <summary>
        /// Reading a SkuId that is not listed here through the indexer throws KeyNotFoundException,
        /// so use TryGetValue for other SKUs.
        /// </summary>
        public static readonly Dictionary<SkuId, string> BoosterIconsTypeMap = new Dictionary<SkuId, string>
        {
            { SkuId.LevelBoom, LevelboomItem },
            { SkuId.MegaBonanza, MegaBonanzaItem },
            { SkuId.StarDice, StarDiceItem }

        };

        public static readonly Dictionary<SkuId, string> MainBenefitsIconsTypeMap = new Dictionary<SkuId, string>()
        {
            { SkuId.Coins, CoinsDenominations },
            { SkuId.Gems, GemsDenominations }
        };
    }

    public class PaymentPageFaceliftDynamicConfigSettings : IPaymentPageFaceliftDynamicConfigSettings
    {
        #region FaceliftDynamicUiSettings

        public string TutorialUrl { get; }

        public PaymentPageFaceliftDynamicConfigSettings(IDynamicConfig dynamicConfig)
        {
            TutorialUrl = string.Empty;

            // TutorialUrl stays empty unless the video path key exists and is non-empty, and only
            // then are the cache id and media folder read. The parts are joined with no separator:
            // folder "media/", path "intro.mp4" and cache id 7 give "media/intro.mp4?cache=7".
            if (dynamicConfig.TryGet<string>("payment_page_facelift:video_tutorial_file_path", out string additionalVideoPath) &&
                !string.IsNullOrEmpty(additionalVideoPath))
            {
                int cacheId = dynamicConfig.Get<int>("payment_page_facelift:cache_id");
                var mediaFolderPath = dynamicConfig.Get<string>("stage_data:media_folder_path");

                TutorialUrl = $"{mediaFolderPath}{additionalVideoPath}?cache={cacheId}";
            }
        }

        #endregion
    }

    public static class PaymentPageFaceliftSettings
    {
        public static List<SkuId[]> SuportedBundles
        {
            get
            {
                // A new list is built on every read, so a caller may change the list it gets
                // without affecting later reads.
                var supportedBundles = new List<SkuId[]>();
                // The first entry is a one-element array holding the SkuId default value.
                supportedBundles.Add(new SkuId[1]);
                supportedBundles.Add(new SkuId[] { SkuId.LevelBoom });
                supportedBundles.Add(new SkuId[] { SkuId.MegaBonanza });
                supportedBundles.Add(new SkuId[] { SkuId.StarDice });
                supportedBundles.Add(new SkuId[] { SkuId.Gems });

                return supportedBundles;
            }
        }

        public static readonly int PromoCodeAnimationDurationMs = 750;
    }
}
