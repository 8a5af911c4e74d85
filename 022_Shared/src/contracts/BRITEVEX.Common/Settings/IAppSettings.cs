/*
 * Declares app-level and gamer-level settings, global launch parameters, stored social network
 * profile fields, and commands to toggle sound and vibration. Most values are SettingProperty
 * wrappers exposed through getters, so callers cannot replace the wrapper itself; plain properties
 * with setters hold values assigned directly. IAppSettings and IGamerSettings each declare their
 * own LaunchCount and FirstRunDate, which are separate members.
 */
using System;
using SYDENOR.Common;
using BRITEVEX.Contracts.Session;
using Core.Network;

namespace BRITEVEX.Contracts.Settings
{
    public interface IAppSettings
    {
        /// <summary>
        /// Along with IsLocalDynamicConfig, these are the SettingProperty members of IAppSettings
        /// that have a setter, so the wrapper itself can be replaced.
        /// </summary>
        SettingProperty<string> Guid { get; set; }

        SettingProperty<string> SecureGuid { get; set; }

        SettingProperty<string> Udid { get; }

        SettingProperty<bool> HasSeenTournamaniaStandaloneIntroScreen { get; }

        SettingProperty<string> CurrentServerUrl { get; }

        SettingProperty<bool> NotificationsEnabled { get; }

        SettingProperty<string> LastLoginUserId { get; }

        SettingProperty<string> LastLoginSessionId { get; }

        SettingProperty<int> LaunchCount { get; }

        SettingProperty<int> LastRecordedRetentionDay { get; }

        SettingProperty<bool> NeedProcessCoupon { get; }

        SettingProperty<string> FirstCouponToken { get; }

        SettingProperty<string> LastCollectedCouponToken { get; }

        SettingProperty<int> ResourceResolution { get; }

        SettingProperty<bool> OSDialogWasShownInPreviousSession { get; }

        SettingProperty<string> CustomResolution { get; }

        SettingProperty<bool> HasUserEverLoggedIn { get; }

        SettingProperty<bool> UseRegularAppSecret { get; }

        /// <summary>
        /// FirstRunDate is read-only, while the two login times below are settable plain DateTime
        /// values.
        /// </summary>
        DateTime FirstRunDate { get; }

        DateTime LastLoginDateTime { get; set; }

        DateTime PreviousLoginDateTime { get; set; }

        LoginMode LastLoginType { get; set; }

        bool IsFirstLaunch { get; }

        bool DidResourceResolutionChange { get; set; }

        bool HasUserAlreadyLoggedIn { get; set; }

        bool HasUserAlreadyOpenedArena { get; set; }

        bool HasSeenTournamaniaMaintenancePopup { get; set; }
        /// <summary>
        /// A nullable bool wrapper, so it has three states: true, false and null.
        /// </summary>
        SettingProperty<bool?> IsLocalDynamicConfig { get; set; }
        NetworkStatus LastConnectedNetworkStatus { get; set; }
    }

    /// <summary>
    /// Gamer-level settings: toggles, counters, badge end times as longs, and directly set values
    /// such as LastKnownBalance and default game numbers per room.
    /// </summary>
    public interface IGamerSettings
    {
        SettingProperty<bool> SoundsEnabled { get; }

        SettingProperty<bool> VibrationEnabled { get; }

        SettingProperty<int> LastOpenGameId { get; }

        SettingProperty<bool> HasSeenWelcomeScreen { get; }

        SettingProperty<bool> ScreenLockDuringAutospin { get; }

        SettingProperty<bool> PiggyNewBadgeWasShown { get; }

        SettingProperty<int> LaunchCount { get; }

        SettingProperty<int> LastLaunchWithFriendsPermission { get; }

        SettingProperty<int> LastLaunchWithEmailPermission { get; }

        SettingProperty<int> LastLaunchWithPublishPermission { get; }

        SettingProperty<int> CollectedLucyBonuses { get; }

        SettingProperty<int> CollectedFacebookCoupons { get; }
 
        SettingProperty<bool> DeleteGamesAutomaticallyEnabled { get; }

        SettingProperty<bool> HasSeenCollectAllToopltip { get; }

        SettingProperty<bool> HasSeenStampCardsIntroduction { get; }

        SettingProperty<int> GameResourcesDeleteCounter { get; }

        SettingProperty<int> GamesAddedToFavoritesCount { get; }

        SettingProperty<bool> HasSentScreenInfo { get; }

        SettingProperty<bool> SlotoClubEntering { get; }

        SettingProperty<bool> SlotoClubArenaBenefitsTutorialWasShown { get; }

        SettingProperty<bool> SlotoClubArenaLearnHowTutorialWasShown { get; }

        SettingProperty<bool> SlotoClubShowFirstTimeInClubVideo { get; }

        SettingProperty<bool> ShowWelcomeClubTutorial { get; }

        SettingProperty<bool> ShareCheckboxStateChecked { get; }

        SettingProperty<long> ChallengesNewBadgeEndTime { get; }

        SettingProperty<long> SlotoQuestNewBadgeEndTime { get; }

        SettingProperty<long> TournomaniaNewBadgeEndTime { get; }

        SettingProperty<long> ClansNewBadgeEndTime { get; }

        SettingProperty<bool> IsPiggyBankPopupShown { get; }

        SettingProperty<bool> HasCollectedMegaBonusAtLeastOnce { get; }

        SettingProperty<bool> WelcomeBonusCollected { get; }

        DateTime FirstRunDate { get; }

        bool MadePurchaseInSlot { get; set; }

        double LastKnownBalance { get; set; }

        int GameNumberToOpenInDefaultRoom { get; set; }

        int GameNumberToOpenInClassicRoom { get; set; }

        /// <summary>
        /// Get-only, but a HashSet is mutable, so callers can add and remove poster ids through the
        /// returned set.
        /// </summary>
        System.Collections.Generic.HashSet<long> SeenUserPosters { get; }

        /// <summary>
        /// A plain bool beside the SettingProperty HasSeenCollectAllToopltip above, so the two can
        /// hold different values.
        /// </summary>
        bool HasSeenCollectAllToopltipInCurrentSession { get; set; }

        bool HasSeenFavoritesSuggestionPopup { get; set; }

        SettingProperty<int> PayTableTooltipSeenTimes { get; }

        SettingProperty<bool> FaceliftLevelUpTutorialShown { get; }

        SettingProperty<string> ChallengesArenaGuid { get; }
    }

    /// <summary>
    /// Read-only global parameters: main language, game id, and the URLs for the production config
    /// and the development stage list.
    /// </summary>
    public interface IGlobalAppParams
    {
        string MainLanguage { get; }
        int GameId { get; }
        string ProdConfigUrl { get; }
        string DevStagesListUrl { get; }
    }

    /// <summary>
    /// Stored social network profile: id, associated user id, names and pending login flags, with
    /// the pending login mode kept as an int.
    /// </summary>
    public interface ISocialNetworkSettings
    {
        SettingProperty<string> Id {get;}
        SettingProperty<string> AssociatedUserId { get; }
        SettingProperty<string> FirstName { get; }
        SettingProperty<string> LastName { get; }
        SettingProperty<bool> PendingLogin { get; }
        SettingProperty<int> PendingLoginMode { get; }

        string FullName { get; }
        bool HasAssociatedUserId { get; }

        /// <summary>
        /// global:: is needed because inside BRITEVEX.Contracts the name SocialNetwork would first
        /// bind to the BRITEVEX.Contracts.SocialNetwork namespace.
        /// </summary>
        void Update(global::SocialNetwork.Features.SocialNetworkUser socialNetwork);

        bool IsAssociatedUser(string userId);
    }

    /// <summary>
    /// The sound toggle takes no input and returns nothing.
    /// </summary>
    public interface IToggleSoundSettingsCommand
    {
        void Execute();
    }

    public interface IToggleVibrationSettingsCommand
    {
        /// <summary>
        /// The vibration toggle takes a flag for whether to change the setting and returns a bool.
        /// </summary>
        bool Execute(bool withChangeSetting);
    }
}
