/*
 * Central string constants for the event bus. One class holds topic names and the other holds
 * event names. Each event constant's value is its name without the Notification suffix; for
 * example, TopPanelBackClickedNotification holds TopPanelBackClicked. Both classes are internal,
 * so only this assembly sees them. Because the values are const, they also work as switch labels
 * and attribute arguments.
 */
namespace BRITEVEX.Arena.Contracts
{
    /// <summary>
    /// Members whose names start with SM map to a dotted form: SMDashesRegularChallengesTopic holds
    /// SM.Dashes.RegularChallenges. ResourceSelector, Boosters, Vibration and InApps carry no SM
    /// prefix.
    /// </summary>
    internal static class EventBusContractsTopics
    {
        public const string SMArenaTopic = "SM.Arena";

        public const string SMMfeSlotTopic = "SM.MfeSlot";

        public const string SMRewardedVideosTopic = "SM.RewardedVideos";

        public const string SMLottoBonusTopic = "SM.LottoBonus";

        public const string SMStarDiceBonusTopic = "SM.StarDiceBonus";

        public const string SMClansTopic = "SM.Clans";

        public const string SMClansTournamentsTopic = "SM.ClansTournaments";

        public const string ResourceSelectorTopic = "ResourceSelector";

        public const string SMDashesRegularChallengesTopic = "SM.Dashes.RegularChallenges";
        
        /// <summary>
        /// SM.Dashes, SM.Dashes.RegularChallenges and SM.Dashes.Bar are three distinct strings;
        /// sharing a prefix does not make them equal.
        /// </summary>
        public const string SMDashesTopic = "SM.Dashes";

        public const string BoostersTopic = "Boosters";

        public const string SMSlotoCardsTopic = "SM.SlotoCards";

        public const string SMDashesBarTopic = "SM.Dashes.Bar";

        public const string SMSagaTopic = "SM.Saga";

        public const string SMMachinesTopic = "SM.Machines";

        public const string VibrationTopic = "Vibration";

        public const string SMShinyWandTopic = "SM.ShinyWand";

        public const string SMMultiLanguageTopic = "SM.MultiLanguage";

        public const string SMLevelRushRallyTopic = "SM.LevelRushRally";

        public const string SMSnakesTopic = "SM.Snakes";

        public const string InAppsTopic = "InApps";
    }

    /// <summary>
    /// Event names, kept apart from the topics, so nothing here links an event to the topic it
    /// travels on.
    /// </summary>
    internal static class EventBusContractsEvents
    {
        public const string TopPanelBackClickedNotification = "TopPanelBackClicked";

        public const string UserBonusMfeSlotSkuStartCollectingNotification = "UserBonusMfeSlotSkuStartCollecting";

        public const string MfeMachineSkuDataNotification = "MfeMachineSkuData";

        public const string SetPersonalizedAdsEnabledNotification = "SetPersonalizedAdsEnabled";

        public const string PlayLottoBonusFreeNotification = "PlayLottoBonusFree";

        public const string PlayLottoBonusPremiumNotification = "PlayLottoBonusPremium";

        public const string PlayStarDiceBonusNotification = "PlayStarDiceBonus";

        /// <summary>
        /// The Fake part is in the string itself, so this value never equals PlayStarDiceBonus.
        /// </summary>
        public const string PlayFakeStarDiceBonusNotification = "PlayFakeStarDiceBonus";

        public const string GetClanWallUnreadCountNotification = "GetClanWallUnreadCount";

        public const string ClanWallUnreadCounterTextUpdatedNotification = "ClanWallUnreadCounterTextUpdated";

        public const string ShowClansTournamentsArenaNotification = "ShowClansTournamentsArena";

        public const string GetCurrentClanIdNotification = "GetCurrentClanId";

        public const string ShowExternalResourceSelectorNotification = "ShowExternalResourceSelector";
        
        /// <summary>
        /// GetData and DataUpdated name no feature in their text, unlike most events here.
        /// </summary>
        public const string GetDataNotification = "GetData";

        public const string DataUpdatedNotification = "DataUpdated";

        public const string OpenDashesArenaNotification = "OpenDashesArena";

        public const string RefreshBoostersNotification = "RefreshBoosters";

        public const string SlotoCardsChoosePackageNotification = "SlotoCardsChoosePackage";

        /// <summary>
        /// FaceliftArenaInitialized and FaceliftArenaStopped are separate strings, one for each of
        /// the two arena states.
        /// </summary>
        public const string FaceliftArenaInitializedNotification = "FaceliftArenaInitialized";

        public const string SkuManiaMachinesNotification = "SkuManiaMachines";

        public const string MaxOfferPaymentRestoredNotification = "MaxOfferPaymentRestored";

        public const string OpenInfoNotification = "OpenInfo";

        public const string ActivateLobbyIconNotification = "ActivateLobbyIcon";

        public const string ChangeNavigationTypeNotification = "ChangeNavigationType";

        public const string GetNavigationTypeNotification = "GetNavigationType";

        public const string OpenSagaScreenNotification = "OpenSagaScreen";

        public const string SagaScreenClosedNotification = "SagaScreenClosed";

        public const string GetSagaIconDataNotification = "GetSagaIconData";

        public const string UpdateMachinesByGroupIdNotification = "UpdateMachinesByGroupId";

        public const string FaceliftArenaStoppedNotification = "FaceliftArenaStopped";

        public const string VibrateNotification = "Vibrate";

        public const string UserStateUpdatedNotification = "UserStateUpdated";

        public const string GetUserStateNotification = "GetUserState";

        public const string SaveUserLanguageNotification = "SaveUserLanguage";

        public const string OpenLevelRushRallyArenaNotification = "OpenLevelRushRallyArena";

        public const string UpdateSnakesLobbyIconNotification = "UpdateSnakesLobbyIcon";

        public const string RefreshFeatureByInAppNotification = "RefreshFeatureByInApp";
    }
}
