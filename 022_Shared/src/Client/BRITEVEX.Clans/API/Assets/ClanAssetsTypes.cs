namespace BRITEVEX.Clans.API.Assets {
    /// <summary>
    /// Defines the types of assets that are relevant in the realm of clan-related functionalities.
    /// This includes types of images, buttons, and other elements used throughout the clan feature set.
    /// </summary>
    public static class ClanAssetsTypes {
        /// <summary>
        /// Represents the identifier for clan logos within the asset management system.
        /// </summary>
        public const string ClansLogo = "clansLogo";

        /// <summary>
        /// Represents the identifier for a SKU image asset type.
        /// </summary>
        public const string SkuImage = "skuImage";

        /// <summary>
        /// An asset type reference for clan navigation in the UI.
        /// </summary>
        public const string ClanMoreNavigation = "clanNavigation";

        /// <summary>
        /// Represents the asset type for a clan's navigation bar.
        /// </summary>
        public const string ClanNavigationBar = "clanNavigationBar";

        /// <summary>
        /// Defines the asset type identifier used for sharing clan logos via different social networks
        /// </summary>
        public const string ClanSharingLogo = "clanSharingLogo";

        /// <summary>
        /// Denotes the asset type for the availability state of the invite button within the clan context.
        /// </summary>
        public const string InviteButtonState = "inviteButtonAvailable";

        /// <summary>
        /// Defines the asset type name for Clan tutorial content pages.
        /// </summary>
        public const string TutorialPages = "tutorialPages";

        /// <summary>
        /// Represents the asset type identifier for question form elements in the clan-related asset management.
        /// </summary>
        public const string Questions = "questions";

        /// <summary>
        /// Defines the asset type name for the background used in clan tutorials.
        /// </summary>
        public const string TutorialBackground = "tutorialBackground";

        /// <summary>
        /// Represents the asset type for the tutorial video used in the mobile version of the Clan tutorial.
        /// </summary>
        public const string TutorialVideo = "tutorialVideoMobile";

        /// <summary>
        /// Represents the asset type identifier for clan lobby banners.
        /// </summary>
        public const string ClanLobbyBannersAssetId = "clan_lobby_banners";

        /// <summary>
        /// Represents the default banner image URL.
        /// </summary>
        public const string DefaultBannerImageUrl = "DefaultBannerImageUrl";

        /// <summary>
        /// Represents the URL for the birthday banner image.
        /// </summary>
        /// <remarks>
        /// A constant used throughout the application to refer to the birthday banner image URL.
        /// </remarks>
        public const string BirthdayBannerImageUrl = "BirthdayBannerImageUrl";
    }
}
