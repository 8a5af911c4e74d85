/*
 * Names the doors game's dynamic assets and gathers those names into groups. Each name is a string
 * constant. The groups are arrays of those names, and some are rebuilt on every read while others
 * are shared as static fields.
 */
namespace BRITEVEX.DoorsGame.API
{
    public static class DoorsGameDynamicAssetsComposer
    {
        #region AssetTypes
        /// <summary>
        /// These strings are the asset names themselves; the trailing comments mark graphic or text
        /// content, and changing a value changes which asset it refers to.
        /// </summary>
        public const string BackgroundAssetName = "background"; //graphic
        public const string FeatureLogoAssetName = "logo"; //graphic
        public const string LobbyIconAssetName = "lobbyIcon"; //graphic
        public const string FeatureNameAssetName = "featureName"; //text

        public const string TutorialScreenAssetName = "tutorialScreen"; //graphic

        public const string AdditionalRewardHeaderIconAssetName = "additionalRewardHeaderIcon"; //graphic
        public const string AdditionalRewardGrandWinPopupIconAssetName = "additionalRewardGrandWinPopupIcon"; //graphic

        public const string CurrentCabinSkinAssetName = "currentCabinSkin"; //graphic

        public const string CabinDoorFrameAssetName = "cabinDoorFrame"; // graphic
        public const string CabinDoorAssetName = "cabinDoor"; // graphic

        public const string OutOfTicketsTextAssetName = "outOfTicketsText"; //text
        public const string MilestoneUpgradeTextAssetName = "milestoneUpgradeText"; //text
        public const string MilestoneUpgradeLeftBottomTextAssetName = "milestoneUpgradeLeftBottomText"; //text
        public const string MilestoneUpgradeRightBottomTextAssetName = "milestoneUpgradeRightBottomText"; //text
        public const string InactiveStatePopupHeaderAssetName = "inactiveStatePopupHeader"; //text
        public const string InactiveStatePopupDescriptionAssetName = "inactiveStatePopupDescription"; //text
        public const string GrandPrizeHeaderDescriptionAssetName = "grandPrizeHeaderDescription"; //text
        public const string GrandPrizeRewardDescriptionAssetName = "grandPrizeRewardDescription"; //text
        public const string FindTheMoleTextAssetName = "findTheMoleText"; //text
        public const string AlmostHadTextAssetName = "almostHadText"; //text
        public const string CardsWinPopupTextAssetName = "cardsWinPopupText"; //text
        public const string CoinsWinPopupTextAssetName = "coinsWinPopupText"; //text
        #endregion

        #region TypeGroups

        /// <summary>
        /// Expression-bodied, so each read returns a new array that a caller may change without
        /// affecting anyone else.
        /// </summary>
        public static string[] CurrentDoorsAssets => new[]
        {
            CabinDoorFrameAssetName,
            CabinDoorAssetName,
        };

        public static string[] CurrentCabinAssets => new[]
        {
            CurrentCabinSkinAssetName,
        };

        /// <summary>
        /// Unlike the property groups, this and the next group are static fields: one array shared
        /// by all callers, whose elements or reference any caller can overwrite.
        /// </summary>
        public static string[] GeneralFeatureTextAssets = new[]
        {
            FeatureNameAssetName
        };

        public static string[] GeneralFeatureGraphicAssets = new[]
        {
            LobbyIconAssetName
        };

        /// <summary>
        /// All three names here are marked graphic.
        /// </summary>
        public static string[] HeaderAssets => new[]
        {
            FeatureLogoAssetName,
            AdditionalRewardHeaderIconAssetName,
            BackgroundAssetName,
        };

        /// <summary>
        /// Text names for popups, kept apart from the next group, which holds the milestone, grand
        /// prize and coin-win texts.
        /// </summary>
        public static string[] GenericPopupsTextAssets => new[]
        {
            OutOfTicketsTextAssetName,
            CardsWinPopupTextAssetName,
            FindTheMoleTextAssetName,
            AlmostHadTextAssetName,

            InactiveStatePopupHeaderAssetName,
            InactiveStatePopupDescriptionAssetName
        };

        public static string[] GenericPopupsWithCoinsTextAssets => new[]
        {
            MilestoneUpgradeTextAssetName,
            MilestoneUpgradeLeftBottomTextAssetName,
            MilestoneUpgradeRightBottomTextAssetName,

            GrandPrizeHeaderDescriptionAssetName,
            GrandPrizeRewardDescriptionAssetName,

            CoinsWinPopupTextAssetName
        };

        public static string[] GenericPopupsGraphicAssets => new[]
        {
            TutorialScreenAssetName
        };

        /// <summary>
        /// Holds a single graphic name, the popup counterpart of the header's additional reward
        /// icon.
        /// </summary>
        public static string[] PopupsAdditionalRewards => new[]
        {
            AdditionalRewardGrandWinPopupIconAssetName
        };

        #endregion
    }
}
