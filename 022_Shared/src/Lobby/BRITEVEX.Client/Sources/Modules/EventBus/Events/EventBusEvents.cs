/*
 * Defines the string keys that publishers and subscribers on an event bus share: one class holding
 * only public const string fields, grouped into editor regions by feature. No code runs here. A
 * publisher and a subscriber meet only when they pass the same text, so the value is what counts,
 * not the field name. Because the fields are const, C# copies each value into every assembly that
 * uses it when that assembly is compiled, so a changed value takes effect only after all consuming
 * assemblies are rebuilt. Most values repeat their field name, but a number differ from it; those
 * are noted below.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BRITEVEX.EventBusExtensions.Events
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class EventBusEvents
    {
        //Bottom panel
        public const string ShowMegaWinPopupEvent = "ShowMegaWinPopupEvent";
        public const string ShowPostponedMegaWinPopupEvent = "ShowPostponedMegaWinPopupEvent";

        // Lobby common events
        public const string ShowFeatureInfoVideo = "ShowFeatureInfoVideo";
        public const string ShowFeatureInfoImage = "ShowFeatureInfoImage";

        /// <summary>
        /// Keys in this class carry no module prefix, so only the text keeps them unique. A new
        /// constant must not reuse an existing value, or two unrelated events would share one key.
        /// </summary>
        public const string BenefitsInitialized = "BenefitsInitialized";

        public const string LeftPanelControllerActivated = "LeftPanelControllerActivated";

        /// <summary>
        /// Short generic keys like this one are the easiest to collide with; no other constant in
        /// this class has the value "Disposed", and "SlotDisposed" and "DisposeView" are distinct
        /// strings.
        /// </summary>
        public const string Disposed = "Disposed";

        //ProgressMap
        public const string ShowMap = "ShowMap";

        public const string LeftPanelStateChanged = "LeftPanelStateChanged";
        public const string PaymentsInitialized = "PaymentsInitialized";

        /// <summary>
        /// The value is "OnShowTournamania", without the "InLeftSideBar" part of the field name. A
        /// text search for the field name will not find places that use the literal.
        /// </summary>
        public const string OnShowTournamaniaInLeftSideBar = "OnShowTournamania";

        public const string LeftPanelTabClicked  ="LeftPanelTabClicked";
        public const string LeftPanelHideAllPanel = "LeftPanelHideAllPanel";
        public const string LeftPanelShowPanel = "LeftPanelShowPanel";
        public const string LeftPanelHiddenByEvent = "LeftPanelHiddenByEvent";
        public const string LeftPanelReload = "LeftPanelReload";

        public const string HideTopPanelBackToLobbyButton = "HideTopPanelBackToLobbyButton";

        public const string ShowTopPanelBackToLobbyButton = "ShowTopPanelBackToLobbyButton";

        #region SlotMachineSInks

        /// <summary>
        /// The names in this region are bare verbs and states. Present and past forms such as Load
        /// and Loaded, or Unload and Unloaded, are different strings, so a handler registered for
        /// one form is not called for the other.
        /// </summary>
        public const string OnSlotResult = "OnSlotResult";
        public const string Restart = "Restart";
        public const string Load = "Load";
        public const string Loaded = "Loaded";
        public const string Unloaded = "Unloaded";
        public const string ClearSlotLayout = "ClearSlotLayout";
        public const string RestoreSlotLayout = "RestoreSlotLayout";

        public const string Unload = "Unload";
        public const string Stop = "Stop";
        public const string Start = "Start";
        /// <summary>
        /// Initialized here and Initialize on the next line differ only by the final letter, so
        /// each side must use the same one.
        /// </summary>
        public const string Initialized = "Initialized";

        public const string Initialize = "Initialize";

        public const string Updated = "Updated";
        public const string SceneInitialized = "SceneInitialized";
        public const string SceneDeinitialized = "SceneDeinitialized";

        #endregion

        #region BetChange

        /// <summary>
        /// UpdateBetInfo and BetInfoUpdated further down use the same words in a different order
        /// and are separate keys.
        /// </summary>
        public const string UpdateBetInfo = "UpdateBetInfo";
        public const string BetChanged = "BetChanged";
        public const string ActualizeBet = "ActualizeBet";
        public const string TotalBetChanged = "TotalBetChanged";
        public const string TotalBetsUpdated = "TotalBetsUpdated";
        /// <summary>
        /// TotalBetsUpdated and TotalBetsUpdateFailed are separate keys. A listener that must react
        /// to both outcomes has to subscribe to each.
        /// </summary>
        public const string TotalBetsUpdateFailed = "TotalBetsUpdateFailed";
        public const string MaxTotalBetChanged = "MaxTotalBetChanged";
        public const string AvailableMaxTotalBetChanged = "AvailableMaxTotalBetChanged";
        public const string BetInfoUpdated = "BetInfoUpdated";

        public const string GetMaxTotalBet = "GetMaxTotalBet";
        /// <summary>
        /// The value is "GetAvailableBets", not the field name. It is also distinct from
        /// GetEligibilityBets on the next line, so these two similarly worded fields reach separate
        /// handlers.
        /// </summary>
        public const string CheckEligibilityBets = "GetAvailableBets";
        public const string GetEligibilityBets = "GetEligibilityBets";

        /// <summary>
        /// The value drops the "Id" ending of the field name. The related
        /// TotalBetModeUpdateFinished key below is a different string.
        /// </summary>
        public const string UpdateTotalBetModeId = "UpdateTotalBetMode";

        public const string TotalBetModeUpdateFinished = "TotalBetModeUpdateFinished";
        public const string TotalBetMultiplierUpdated = "TotalBetMultiplierUpdated";

        #endregion

        #region Bottom panel

        public const string OnEnteringIdle = "OnEnteringIdle";
        public const string BottomPanelVisibilityChanged = "BottomPanelVisibilityChanged";

        #endregion

        #region Arena

        public const string ArenaReady = "ArenaReady";
        public const string ArenaComplete = "ArenaComplete";
        public const string ArenaClosed = "ArenaClosed";
        public const string BackToLobby = "BackToLobby";
        public const string BackToLobbySuccess = "BackToLobbySuccess";
        public const string ArenaClickFeatureIcon = "ArenaClickFeatureIcon";
        public const string FaceliftArenaCanvasAdded = "FaceliftArenaCanvasAdded";

        public const string ScrollToMachine = "ScrollToMachine";
        public const string OpenAdventureMap = "OpenAdventureMap";
        public const string OpenPayTable = "OpenPayTable";
        public const string UpdateGiftCount = "UpdateGiftCount";

        #endregion

        #region Common Placeholders
        //Content
        public const string BottomPanelPlaceHolderContentReleased = "BottomPanelPlaceHolderContentReleased";
        public const string BottomPanelPlaceHolderContentAdded = "BottomPanelPlaceHolderContentAdded";
        public const string GetBottomPanelPlaceHolderContent = "GetBottomPanelPlaceHolderContent";

        public const string BottomPanelPlaceHoldersReady = "BottomPanelPlaceHoldersReady";
        public const string BottomPanelPlaceHoldersCleaned = "BottomPanelPlaceHoldersCleaned";

        #endregion

        #region TopPanel

        public const string TopPanelInitialized = "TopPanelInitialized";
        public const string TopPanelDeinitialized = "TopPanelDeinitialized";
        public const string TopPanelViewContextUpdated = "TopPanelViewContextUpdated";
        public const string TopPanelLocationUpdated = "TopPanelLocationUpdated";
        public const string TopPanelXpClicked = "TopPanelXpClicked";

        #endregion


        public const string FeaturesReady = "FeaturesReady";
        public const string GameSessionReady = "GameSessionReady";

        #region Piggy

        public const string HidePiggyBadge = "HidePiggyBadge";
        public const string ShowPiggyDayBadge = "ShowPiggyDayBadge";

        public const string ShowPiggyHappyHourBadge = "ShowPiggyHappyHourBadge";
        public const string UpdatePiggyBadgeMoreCoins = "UpdatePiggyBadgeMoreCoins";

        #endregion

        public const string OpenVideoTutorial = "OpenVideoTutorial";
        public const string HasTutorial = "HasTutorial";
        public const string ShowTutorial = "ShowTutorial";
        public const string ProccedTutorial = "ProccedTutorial";

        public const string ShowChallengesTutorial = "ShowChallengesTutorial";
        public const string ShowChallengesTooltipTutorial = "ShowChallengesTooltipTutorial";
        public const string ClaimChallengesTooltipTutorial = "ClaimChallengesTooltipTutorial";

        public const string TutorialCompleted = "TutorialCompleted";
        public const string TutorialStepCompleted = "TutorialStepCompleted";
        public const string TutorialStepSaved = "TutorialStepSaved";

        public const string CollectSpecialBonus = "CollectSpecialBonus";
        public const string DoSpin = "DoSpin";
        public const string StartGoldenMegaBonus = "StartGoldenMegaBonus";

        public const string SlotActivitiesUpdated = "SlotActivitiesUpdated";
        public const string SpinResponseDataUpdated = "SpinResponseDataUpdated";
        public const string SpinResponseCoinsReceived = "SpinResponseCoinsReceived";
        public const string StartSlotResponseReceived = "StartSlotResponseReceived";

        public const string LevelUpStarted = "LevelUpStarted";
        public const string LevelUpFinished = "LevelUpFinished";
        public const string LevelUpPopupCollectAction = "LevelUpPopupCollectAction";

        public const string SlotReady = "SlotReady";
        public const string SlotDisposed = "SlotDisposed";

        //Common/generic events
        public const string DisposeView = "DisposeView";
        /// <summary>
        /// The value, "UpdateCommonCoinsAnimationFinishGlobalPosition", is longer than the field
        /// name. The start-position key further down matches its own field name, so one key cannot
        /// be derived from the other by swapping a word.
        /// </summary>
        public const string UpdateCoinsAnimationFinishPosition = "UpdateCommonCoinsAnimationFinishGlobalPosition";
        public const string StartCoinsAnimation = "StartCoinsAnimation";

        public const string HideCoinsAnimation = "HideCoinsAnimation";
        public const string UpdateCoinsAnimationStartPosition = "UpdateCoinsAnimationStartPosition";
        public const string CoinsAnimationFinished = "CoinsAnimationFinished";

        public const string StartSlotoBucksAnimation = "StartSlotoBucksAnimation";

        #region CoinsBalanceTooltip

        public const string ShowCoinsBalanceTooltip = "ShowCoinsBalanceTooltip";
        public const string UpdateCoinsBalanceTooltip = "UpdateCoinsBalanceTooltip";
        public const string HideCoinsBalanceTooltip = "HideCoinsBalanceTooltip";
        public const string CoinsBalanceTooltipHidden = "CoinsBalanceTooltipHidden";

        #endregion

        #region LeftSidePanel

        //Content
        public const string LeftSidePanelPlaceHolderContentReleased = "LeftSidePanelPlaceHolderContentReleased";
        public const string GetLeftSidePanelPlaceHolderContent = "GetLeftSidePanelPlaceHolderContent";

        public const string SetHighestPriorityForLeftSidePanel = "SetHighestPriorityForLeftSidePanel";
        public const string ResetLeftSidePanelsPriorities = "ResetLeftSidePanelsPriorities";

        #endregion

        #region Galleries

        public const string GalleryTutorialClosed = "GalleryTutorialClosed";

        public const string CloseAllGalleriesPopups = "CloseAllGalleriesPopups";

        public const string ShowWildBonusInfoPopup = "ShowWildBonusInfoPopup";

        public const string ShowGalleryTutorial = "ShowGalleryTutorial";

        /// <summary>
        /// The value "DisableCurrentAlbumTouch" shares no wording with the field name. Code that
        /// knows only the literal will not find this field by searching for its name.
        /// </summary>
        public const string MainGalleryMenuShowed = "DisableCurrentAlbumTouch";

        #endregion

        #region Payments

        public const string PaymentTransactionVerified = "PaymentTransactionVerified";
        public const string PaymentPopupOpened = "PaymentPopupOpened";
        public const string PaymentPopupClosed = "PaymentPopupClosed";
        public const string Buy = "Buy";
        public const string PaymentPagePurchaseStarted = "PaymentPagePurchaseStarted";
        public const string SlotoStorePurchaseStarted = "SlotoStorePurchaseStarted";
        public const string PaymentPagePopupClosed = "PaymentPagePopupClosed";
        public const string SuccessfulCoinsPurchase = "SuccessfulCoinsPurchase";
        public const string SuccessfulPurchase = "SuccessfulPurchase";

        public const string FreeSpinStarted = "FreeSpinStarted";
        #endregion

        #region ProgressMap

        public const string SpinStarted = "SpinStarted";
        public const string SpinStopped = "SpinStopped";

        public const string GameOrientationChanged = "GameOrientationChanged";

        public const string AdventureStepCompleted = "AdventureStepCompleted";
        public const string AdventureFinished = "AdventureFinished";
        public const string AdventureBackToMap = "AdventureBackToMap";

        public const string StartGameLaunch = "StartGameLaunch";
        public const string SwitchGame = "SwitchGame";

        #endregion

        #region User management
        
        public const string SessionsKilled = "SessionsKilled";
        public const string SessionExpired = "SessionExpired";
        public const string Logout = "Logout";

        #endregion

        #region Events moved from Core.MiniGames

        #region BonusGameWrapper

        /// <summary>
        /// The region opened just before this group stays open through every nested region below
        /// and is closed by the last #endregion of the class, so all constants from here to the end
        /// sit inside it in the editor. Regions only fold text and do not change the compiled
        /// class. TotalBetRequest here and GetTotalBet further down are different keys.
        /// </summary>
        public const string TotalBetRequest = "TotalBetRequest";
        public const string MaxTotalBetRequest = "MaxTotalBetRequest";
        public const string ReloadBetsRequest = "ReloadBetsRequest";
        public const string ShowBetSelectionPopup = "ShowBetSelectionPopup";
        public const string BetSelectionPopupClosed = "BetSelectionPopupClosed";

        public const string StartBonusGameRequest = "StartBonusGameRequest";
        public const string EndBonusGameRequest = "EndBonusGameRequest";

        /// <summary>
        /// BonusGameJackpotWin and BonusGameJackpotWon further down differ only in their last
        /// vowels and are separate keys.
        /// </summary>
        public const string BonusGameJackpotWin = "BonusGameJackpotWin";

        #endregion

        public const string AcquireAndUpdateFriendsPermission = "AcquireAndUpdateFriendsPermission";

        /// <summary>
        /// The Obsolete attribute makes the compiler warn at each use of this field but still
        /// compiles it. Its key remains "UserBonusCollected", a different event from
        /// "UserBonusCollectedWithResult" on the line below. Moving a publisher to the new key
        /// therefore also means moving its subscribers.
        /// </summary>
        [Obsolete("Use UserBonusCollectedWithResult event")]
        public const string UserBonusCollected = "UserBonusCollected";

        public const string UserBonusCollectedWithResult = "UserBonusCollectedWithResult";

        #region Jackpot

        #region Events related to entry point and jackpot panel

        public const string JackpotTickerDataUpdated = "JackpotTickerDataUpdated";
        public const string JackpotTickerUpdated = "JackpotTickerUpdated";


        public const string CreateJackpotMinigame = "CreateJackpotMinigame";
        public const string ShowCashLinkWinPopup = "ShowCashLinkWinPopup";
        public const string EligibilityPopupClosed = "EligibilityPopupClosed";
        public const string JackpotPanelCheatClicked = "JackpotPanelCheatClicked";
        public const string JackpotPanelVisibilityChanged = "JackpotPanelVisibilityChanged";

        #endregion

        public const string RunJackpotMinigame = "RunJackpotMinigame";
        public const string ShowJackpotAnnouncement = "ShowJackpotAnnouncement";

        public const string RestoreJackpot = "RestoreJackpot";
        public const string UpdateProgression = "UpdateProgression";

        public const string StartJackpotRequestor = "StartJackpotRequestor";
        public const string StopJackpotRequestor = "StopJackpotRequestor";
        public const string GetJackpotEligibility = "GetJackpotEligibility";


        public const string JackpotEnabledForGame = "JackpotEnabledForGame";

        public const string GetJackpotGame = "GetJackpotGame";
        public const string IsCashLinkSpin = "IsCashLinkSpin";

        #region CashLink

        public const string CashLinkBetChanged = "CashLinkBetChanged";
        public const string CashLinkFreeSpinsEnded = "CashLinkFreeSpinsEnded";
        public const string CashLinkFreeSpinsStarted = "CashLinkFreeSpinsStarted";
        /// <summary>
        /// The value "JackpotSelected" lacks the "CashLink" prefix that the field name and the
        /// neighbouring CashLink keys carry.
        /// </summary>
        public const string CashLinkJackpotSelected = "JackpotSelected";

        #endregion

        #region Special Mode Manager

        public const string SetJackpotTotalBet = "SetJackpotTotalBet";

        #endregion

        #endregion

        #region Cards

        #region Progress map cards

        public const string OpenProgressMap = "OpenProgressMap";
        public const string OpenProgressMapInfo = "OpenProgressMapInfo";
        public const string CleanProgressMapCache = "CleanProgressMapCache";

        public const string MiniGameProgressMap = "MiniGameProgressMap";
        public const string SelectProgressMap = "SelectProgressMap";
        /// <summary>
        /// The field named CollectProgressMap carries the value "ActiveProgressMap".
        /// </summary>
        public const string CollectProgressMap = "ActiveProgressMap";

        public const string MapServiceUnavailable = "MapServiceUnavailable";

        public const string ProgressMapSkipStep = "ProgressMapSkipStep";
        public const string ProgressMapLevelUp = "ProgressMapLevelUp";
        
        public const string ProgressState = "ProgressState";

        #endregion

        /// <summary>
        /// The value is "RequestUpdateMapConfigInfo". The next field's value follows its own name,
        /// so these two keys do not share a naming pattern.
        /// </summary>
        public const string RequestUpdateMapAverageBetSource = "RequestUpdateMapConfigInfo";
        public const string UpdateMapAverageBetSourceFromChips = "UpdateMapAverageBetSourceFromChips";

        //OpenChallengesArena

        public const string OpenChallengesArena = "OpenChallengesArena";
        public const string ChallengesArenaClosed = "ChallengesArenaClosed";

        #endregion

        #region RewardPopup

        public const string RewardPopupStateChanged = "RewardPopupStateChanged";

        #endregion

        #region Currencies

        public const string SecondCurrencyUpdated = "SecondCurrencyUpdated";
        public const string UpdateCurrencyViewById = "UpdateCurrencyViewById";

        #endregion

        #region Collectibles

        public const string GalleryOpened = "GalleryOpened";
        public const string CollectiblesAlbumFinished = "CollectiblesAlbumFinished";
        /// <summary>
        /// The value inserts "Controller" into the field name:
        /// "SlotoCardsNotifyControllerInitialized".
        /// </summary>
        public const string SlotoCardsNotifyInitialized = "SlotoCardsNotifyControllerInitialized";
        public const string GetCollectiblesPackagesInfo = "GetCollectiblesPackagesInfo";
        public const string SlotoCardsChoosePackage = "SlotoCardsChoosePackage";

        public const string SlotoCardsWildCard = "SlotoCardsWildCard";
        public const string SlotoCardsOpenGallery = "SlotoCardsOpenGallery";
        public const string CreateSlotoCards = "CreateSlotoCards";

        #endregion

        #region MiniGames

        public const string StartMiniGame = "StartMiniGame";

        public const string HasModuleMiniGame = "HasModuleMiniGame";
        public const string ModuleMiniGameFinished = "ModuleMiniGameFinished";

        /// <summary>
        /// Both values on these two lines spell "Minigame" with a lowercase g, unlike the field
        /// names and the "StartMiniGame" key above. Use the constants rather than retyping the
        /// text, so that the casing always agrees.
        /// </summary>
        public const string StartMiniGameByGuid = "StartMinigameByGuid";
        public const string StartMiniGameByType = "StartMinigameByType";

        public const string OneClickMiniGameStarted = "OneClickMiniGameStarted";
        public const string OneClickMiniGameCanceled = "OneClickMiniGameCanceled";
        public const string MiniGameFinishedWithPrize = "MiniGameFinishedWithPrize";

        public const string CancelShowMapAfterMiniGame = "CancelShowMapAfterMiniGame";

        public const string OneClickMiniGameFreeSpinsGiven = "OneClickMiniGameFreeSpinsGiven";

        public const string OneClickMiniGameBonusGiven = "OneClickMiniGameBonusGiven";

        public const string OneClickMiniGameResultInfo = "OneClickMiniGameResultInfo";

        public const string NoOneClickMiniGameStartedByType = "NoOneClickMiniGameStartedByType";

        public const string OneClickMiniGameServiceUnavailable = "OneClickMiniGameServiceUnavailable";

        public const string OneClickMiniGameEnded = "OneClickMiniGameEnded";

        public const string OneClickMiniGameResourcesUnavailable = "OneClickMiniGameResourcesUnavailable";

        #endregion

        #region BonusGame

        public const string StartBonusGame = "StartBonusGame";
        public const string StartBonusGameRegistration = "StartBonusGameRegistration";
        public const string StartBonusGameByGuid = "StartBonusGameByGuid";
        public const string ShowBonusGamePopup = "ShowBonusGamePopup";

        public const string BonusGameStarted = "BonusGameStarted";
        public const string BonusGameEnded = "BonusGameEnded";

        public const string BonusGameServiceUnavailable = "BonusGameServiceUnavailable";

        public const string NoBonusGameStarted = "NoBonusGameStarted";

        public const string BonusGameCannotStart = "BonusGameCannotStart";

        public const string BonusGameFinishedWithPrize = "BonusGameFinishedWithPrize";

        public const string BonusGameFreeSpinsGiven = "BonusGameFreeSpinsGiven";

        public const string BonusGameReelsArrayGiven = "BonusGameReelsArrayGiven";

        public const string BonusGameRespinsGiven = "BonusGameRespinsGiven";

        public const string DoRespinsReward = "DoRespinsReward";

        public const string BonusGameCoinsGiven = "BonusGameCoinsGiven";

        public const string BoosterBonusRewardGiven = "BoosterBonusRewardGiven";

        public const string BonusGameJackpotWon = "BonusGameJackpotWon";

        public const string BonusGameInfo = "BonusGameInfo";

        public const string CancelShowMapAfterBonusGame = "CancelShowMapAfterBonusGame";

        public const string PostponedStartBonusGame = "PostponedStartBonusGame";

        public const string BonusGameResourcesUnavailable = "BonusGameResourcesUnavailable";

        public const string BonusGameUnhandledException = "BonusGameUnhandledException";

        public const string BoosterEpisodes2BonusGameRejected = "BoosterEpisodes2BonusGameRejected";

        #endregion

        #region SicBo

        /// <summary>
        /// The value is "InitSicBoResource", without the "Wrapper" of the field name, while the
        /// next field keeps "Wrapper" in its value.
        /// </summary>
        public const string InitSicBoWrapperResource = "InitSicBoResource";
        public const string ActiveSicBoWrapperExist = "ActiveSicBoWrapperExist";

        public const string SicBoOpenBonus = "SicBoOpenBonus";
        public const string SicBoOpenBonusWithAdditionalChips = "SicBoOpenBonusWithAdditionalChips";

        public const string TryToRestoreSicBo = "TryToRestoreSicBo";

        public const string SicBoPlayBonusAfterMiniGame = "SicBoPlayBonusAfterMiniGame";
        public const string SicBoAdditionalChipsShowed = "SicBoAdditionalChipsShowed";

        /// <summary>
        /// SicBoShowInfo sends "SicBoButtonPressed" and SicBoHideInfo sends "HideSicBo", so the
        /// show and hide keys do not mirror each other's wording or the field names.
        /// </summary>
        public const string SicBoShowInfo = "SicBoButtonPressed";
        public const string AutoShowSicBoStart = "AutoShowSicBoStart";
        public const string CloseSicBo = "CloseSicBo";
        public const string SicBoHideInfo = "HideSicBo";

        public const string OpenSicBoByGuid = "OpenSicBoByGuid";

        #endregion

        #region ChoosePromo

        public const string ChoosePromoShow = "ChoosePromoShow";
        public const string ChoosePromoVoted = "ChoosePromoVoted";

        #endregion

        #region SlotoClub
        public const string SlotoClubUpdateProgress = "SlotoClubUpdateProgress";
        #endregion

        #region PigButton

        public const string GetTotalBet = "GetTotalBet";
        public const string ChangeBet = "ChangeBet";

        /// <summary>
        /// As with UserBonusCollected, the attribute only produces a compiler warning at each use.
        /// The replacement it names is in another class, and its key text does not have to match
        /// "LaunchGame".
        /// </summary>
        [Obsolete("Use EventBusContractsEvents.LaunchMachineNotification instead")]
        public const string LaunchGame = "LaunchGame";

        public const string RestoreBonusFlowFinished = "RestoreBonusFlowFinished";

        public const string LaunchGameWithNavigation = "LaunchGameWithNavigation";

        #endregion

        #region PiggyQuickBuy

        public const string ShowPiggyQuickBuy = "ShowPiggyQuickBuy";
        public const string QuickBuyResult = "QuickBuyResult";
        
        public const string PiggyButtonClicked = "PiggyButtonClicked";
        
        public const string PiggyLockedStateChanged = "PiggyLockedStateChanged";

        #endregion

        #region WordSearchMini

        public const string OnHintClicked = "OnHintClicked";
        public const string OnItemClicked = "OnItemClicked";
        public const string GetLeftTimeInRound = "GetLeftTimeInRound";
        #endregion

        #region Find Item Minigame

        /// <summary>
        /// TutorialStepActivated is distinct from the TutorialStepCompleted and TutorialStepSaved
        /// keys earlier in the class.
        /// </summary>
        public const string TutorialStepActivated = "TutorialStepActivated";
        /// <summary>
        /// The value repeats the field name exactly, "HighlighItem", and is unrelated to the
        /// HighlightHintItem key below.
        /// </summary>
        public const string HighlighItem = "HighlighItem";

        public const string SubmitFoundItemInTutorial = "SubmitFoundItemInTutorial";
        public const string SubmitHintClicked = "SubmitHintClicked";
        public const string ShakeItem = "ShakeItem";
        public const string ShowHintToItem = "ShowHintToItem";

        public const string TouchAreaLocked = "TouchAreaLocked";

        public const string HighlightHintItem = "HighlightHintItem";
        public const string NewItemsHandled = "NewItemsHandled";

        public const string MiniGamePlayed = "MiniGamePlayed";
        public const string GetActiveBoosters = "GetActiveBoosters";

        #endregion

        #region Snake

        public const string SnakeGameOver = "SnakeGameOver";
        public const string SnakePanelShown = "SnakePanelShown";

        #endregion

        #region Fix for Facelift Arena

        public const string FaceliftArenaInitialized = "FaceliftArenaInitialized";

        #endregion

        #region New Arena

        public const string UpdateMachines = "UpdateMachines";
        public const string UpdateBadges = "UpdateBadges";
        public const string InAppsShown = "InAppsShown";
        public const string HandleInAppAction = "HandleInAppAction";
        public const string InAppImpressionFinished = "InAppImpressionFinished";
        public const string ContactSupport = "ContactSupport";
        public const string OpenContactSupport = "OpenContactSupport";
        public const string UpdateBalance = "UpdateBalance";

        #endregion

        #region Machine Disabling

        /// <summary>
        /// The dots are ordinary characters of the key, and they make the value differ from the
        /// field name; the slot-sync key further down is built the same way.
        /// </summary>
        public const string SlotMachineLock = "SlotMachine.Lock";
        public const string SlotMachineUnlock = "SlotMachine.Unlock";


        #endregion
        public const string ShowPopupExternalRequest = "ShowPopupExternalRequest";
        public const string RunPopupFlowExternalRequest = "RunPopupFlowExternalRequest";
        public const string FeaturePromoPopupRegisterSkuRequest = "FeaturePromoPopupRegisterSkuRequest";
        public const string FeaturePromoPopupRegisterSku = "FeaturePromoPopupRegisterSku";
        public const string FeaturePromoPopupComplete = "FeaturePromoPopupComplete";


        #region Arenas refactoring events - DEPRECATED. Use Decomposition.Behaviours instead.

        /// <summary>
        /// The region header calls these keys deprecated, but no Obsolete attribute is applied, so
        /// using them raises no compiler warning.
        /// </summary>
        public const string WidgetContentReleased = "WidgetContentReleased";
        public const string GetWidgetContent = "GetWidgetContent";
        public const string ChangeWidgetTouchableAreaWidth = "ChangeWidgetTouchableAreaWidth";
        public const string SetDefaultWidgetTouchableAreaWidth = "SetDefaultWidgetTouchableAreaWidth";

        public const string ShowTooltipEvent = "ShowTooltipEvent";
        public const string ShowRollingOffer = "ShowRollingOffer";
        public const string FeatureOfferClosedWithBuySuccess = "FeatureOfferClosedWithBuySuccess";
        public const string PersonalOfferPurchaseStarted = "PersonalOfferPurchaseStarted";

        #endregion

        #region Rounds Service

        public const string StartDDFeature = "StartDDFeature";
        public const string FinishDDFeature = "FinishDDFeature";

        public const string FinishMinigameAnims = "FinishMinigameAnims";
        public const string EndFinishMinigameAnims = "EndFinishMinigameAnims";

        public const string FinishFSAnims = "FinishFSAnims";
        public const string EndFinishFSAnims = "EndFinishFSAnims";

        #endregion

        public const string PopupCancelled = "PopupCancelled";
        /// <summary>
        /// BottomPanelLock is a separate key from BottomPanelLockByManager further down.
        /// </summary>
        public const string BottomPanelLock = "BottomPanelLock";

        #region MiniGames
        /// <summary>
        /// nameof makes the value exactly the field name, so renaming the field with a refactoring
        /// tool also changes the key. Any code that spells the literal "MiniGameEnded" then stops
        /// matching. The same holds for BonusIntro and CollectPushCoupon.
        /// </summary>
        public const string MiniGameEnded = nameof(MiniGameEnded);
        #endregion

        public const string BonusIntro = nameof(BonusIntro);

        /// <summary>
        /// The value spells "Repsitory" differently from the field name, so code that uses the
        /// literal must keep that spelling.
        /// </summary>
        public const string GamesRepositoryUpdated = "GamesRepsitoryUpdated";

        #region Carts

        public const string InitCarts = "InitCarts";
        public const string CartsModuleFailed = "CartsModuleFailed";
        public const string CartsContentInfo = "CartsContentInfo";
        public const string CartsContentFly = "CartsContentFly";
        public const string CartsChangeMode = "CartsChangeMode";
        public const string CartsChangeModeFinished = "CartsChangeModeFinished";
        public const string CartsClearItems = "CartsClearItems";
        public const string CartsRestoreItems = "CartsRestoreItems";
        public const string CartsItemsAnimationFinished = "CartsItemsAnimationFinished";

        public const string CartsRequestReset = "CartsRequestReset";
        public const string CartsRequestActiveItems = "CartsRequestActiveItems";
        public const string CartsActiveItemsProcessed = "CartsActiveItemsProcessed";

        #endregion

        public const string OpenTournamania = "OpenTournamania";
        public const string BackToTournamaniaArena = "BackToTournamaniaArena";
        #region Arenas refactoring events

        public const string AddInGameNotifications = "AddInGameNotifications";
        
        #endregion

        #region Unlock Features

        public const string CreateUnlockFeatureSubscriptionController = "CreateUnlockFeatureSubscriptionController";
        public const string InitUnlockFeaturesData = "InitUnlockFeaturesData";

        #endregion

        #region Error Handling

        public const string BlockedRequestError = "BlockedRequestError";

        #endregion

        public const string ShowRegistrationReminder = "ShowRegistrationReminder";
        public const string RegistrationReminderShown = "RegistrationReminderShown";


        #region Push Coupon
        public const string CollectPushCoupon   = nameof(CollectPushCoupon);
        #endregion

        #region button locks

        public const string DeleteGame = "DeleteGame";
        /// <summary>
        /// The value is the field name with dots between its parts:
        /// "Slot.Sync.Notification.TotalWinPanel.Updating".
        /// </summary>
        public const string SlotSyncNotificationTotalWinPanelUpdating = "Slot.Sync.Notification.TotalWinPanel.Updating";
        #endregion

        #region TorunamaniaController

        public const string StartTournamania = "StartTournamania";

        #endregion

        #region Arena Loading events

        /// <summary>
        /// The Init and EndInit keys, like the Start, Started and Stop keys below, are separate
        /// strings. Each side of an exchange has to use the exact form the other side expects.
        /// </summary>
        public const string InitTopPanelPromotions = "InitTopPanelPromotions";
        public const string EndInitTopPanelPromotions = "EndInitTopPanelPromotions";
        public const string InitTopPanel = "InitTopPanel";
        public const string EndInitTopPanel = "EndInitTopPanel";

        public const string MachineGameControllerStart = "MachineGameControllerStart";
        public const string MachineGameControllerStarted = "MachineGameControllerStarted";
        public const string MachineGameControllerStop = "MachineGameControllerStop";
        public const string MachineInitFinished = "MachineInitFinished";

        public const string TopPanelStart = "TopPanelStart";
        public const string TopPanelStop = "TopPanelStop";
        public const string TopPanelLoad = "TopPanelLoad";
        public const string TopPanelUnload = "TopPanelUnload";

        public const string TopPanelShowLevelUpAnimationStart = "TopPanelShowLevelUpAnimationStart";
        public const string TopPanelShowLevelUpAnimationEnd = "TopPanelShowLevelUpAnimationEnd";

        public const string TopPanelSetOrientation = "TopPanelSetOrientation";

        public const string LeftPanelWidthChanged = "LeftPanelWidthChanged"; 
        
        #endregion

        public const string CompositeSlotControllerInitialized = "CompositeSlotControllerInitialized";
        /// <summary>
        /// The value moves "Subscriptions" to the front: "SubscriptionsTopPanelReady".
        /// </summary>
        public const string TopPanelSubscriptionsReady = "SubscriptionsTopPanelReady";

        #region SlotControllers

        public const string JackpotMinigameReceived = "JackpotMinigameReceived";
        public const string RunJackpotMinigameCommandExecuted = "RunJackpotMinigameCommandExecuted";
        public const string StartJackpotEventReceived = "StartJackpotEventReceived";
        public const string JackpotRequested = "JackpotRequested";
        public const string JackpotResponse = "JackpotResponse";
        public const string StartSpin = "StartSpin";
        public const string SlotRootControllerBindedToTag = "SlotRootControllerBindedToTag";
        public const string SlotLoadingRequested = "SlotLoadingRequested";
        public const string SlotRootControllerStarted = "SlotRootControllerStarted";
        public const string SlotRootControllerStopped = "SlotRootControllerStopped";

        #endregion


        public const string SetBottomPanelEnabledState = "SetBottomPanelEnabledState";
        public const string BottomPanelLockByManager = "BottomPanelLockByManager";
        /// <summary>
        /// The value writes "Unlock" with a lowercase l, while CheatAreaUnLockByManager below keeps
        /// the capital L in its value, so the two unlock keys follow different casing.
        /// </summary>
        public const string BottomPanelUnLockByManager = "BottomPanelUnlockByManager";

        public const string CheatAreaLockByManager = "CheatAreaLockByManager";
        public const string CheatAreaUnLockByManager = "CheatAreaUnLockByManager";

        public const string InboxIconInitialized = "InboxIconInitialized";

        public const string GameIconAssistantModifyIcons = "GameIconAssistantModifyIcons";
        public const string GameIconAssistantInitialized = "GameIconAssistantInitialized";

        public const string TrackInstallationCommand = "TrackInstallationCommand";

        
        public const string OpenGifts = "OpenGifts";

        
        /// <summary>
        /// Keys from here down are single generic words such as "Update" and "OpenPopup". Nothing
        /// in the text ties them to one feature, so the text alone must keep them apart from every
        /// other key.
        /// </summary>
        public const string Update = "Update";
        public const string ClosePopup = "ClosePopup";
        public const string OpenPopup = "OpenPopup";
        public const string SelectionChanged = "SelectionChanged";

        public const string RegisterIndication = "RegisterIndication";
        public const string UnregisterIndication = "UnregisterIndication";
        public const string ShowIndication = "ShowIndication";
        public const string ResetIndication = "ResetIndication";
        public const string UpdateIndications = "UpdateIndications";

        #endregion
    }
}
