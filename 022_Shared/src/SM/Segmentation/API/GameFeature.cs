namespace SM.Segmentation.API
{
    // Segments and features the server may switch on for a user; a profile names them by these names.
    public enum GameFeature
    {
        Unknown = 0,
        AceDisabled,
        Adventures,
        Bakery,
        BingoLobbyButton,
        BlackDiamondLoyaltyStatus,
        BlastGame,
        ChallengeGameMachines,
        ChallengesBadgeEvent,
        ChoosePromoAfterPurchase,
        Clans,
        Classics,
        CollectibleCardGifting,
        CollectibleCardTellMeNotificationDot,
        CollectibleCards,
        Collectibles,
        CollectiblesNotification,
        CrossPromoLevelUp,
        DailyChallengeNotification, // CanvasInSlotPriorityConfig: the daily challenge notification on a machine's canvas
        DoorsGame,
        DrinksOnUsGame,
        DynamicAssetsIOS,
        DynamicLoadingScreen,
        ENABLE_FRIEND_LEADERBOARD,
        ENABLE_LOTTO_BONUS,
        EnableArenaProgressBadge,
        EnableChoosePromoAfterPurchase,
        EnableLobbyNewBackgroundFeature,
        FEATURE_NATIVE_REVIEW_REQUEST,
        Facelift_InGameNotificationsFeature,
        Favorites,
        Feature1174_DisableAllowNotificationsPopupAfterLogInWithoutTutorial,
        FriendScoreBoardFeature,
        GiftAfterPurchase,
        HiddenObject,
        INT_STAMPCARDS,
        InApp,
        InAppsMaintenanceStatus,
        LevelMapNewIndication,
        LevelUpMachineUnlocked,
        LottoBonus2Balls,
        LottoBonusOfferCarousel,
        LoyaltyButtonIsHidden,
        LuckyBonusBadges,
        LuckySpin,
        MachinesCleaner,
        MegaBonusFreespins,
        MysteryGift,
        MysteryGiftGetIt,
        MysteryGiftPromotion,
        NewsFeed,
        NewsFeedFeature,
        ObsoleteMachinesCleaner,
        OctopusStars_Swiffy,
        OnBoarding,
        OneRewardShop,
        PIGGYBANK,
        PayPalViaAppland,
        PaymentPageUpdatedPopup,    // ShowPaymentPageUpdatedPopupCommand: the popup after the level-up that says the payment page changed
        PersonalOfferBasicCoinsAmountDataOn,
        PersonalOfferDaOn,
        PlayOnLowBet,
        PlayerProfile,
        PlayerProfileBadgeIcon,
        PlayerProfilePage,
        PlayerProfileV2,
        Po4Cta,
        Po4Iap,
        PromoBooster,
        PromoLevelRush,
        RaffleTicketOffer,
        RafflesLiteEnabled,
        RewardedVideosGamePage,
        RollingOffer,
        SPinningIntegration,
        Scoreboard,
        SecondCurrency,
        ShowSaleNew,
        SlimAdventure,
        SlotoCards,
        SlotoCards_ResetTimer,
        SlotoClub,
        SlotoClubBalance,
        SnakesAndLadders,
        SocialWall,
        StampCards,
        StampCardsAsBenefitEnabled,
        Stash,
        StashIconLobby,
        TicketLap,
        Tournamania,
        Tournaments,
        TrsButtonIsHidden,
        TrsDuplicatedLevelSegment,
        TrsLottoBonusPremiumAreYouSure,
        Tutorials,
        UnlockFeatures,
        VipBox,
        VipBoxMaintenance,
        WelcomeBonus,
        special_ingredients_for_bakery_on,
        PaymentsV3,                 // PaymentVerifier: verify by the V3 payment api (value chosen: no file of the first commit gives it)
        CheatPanel,                 // CheatModuleStarter: the cheat panel (dev servers) (value chosen: no file of the first commit gives it)
        ClassicRoomInApp,           // OpenClassicRoomUserAction: the in-app message opening the classic room (value chosen: no file of the first commit gives it)
        DrinkOnUs3Cocktails,        // OpenDrinksOnUsCommand: the three-cocktail drinks on us (value chosen: no file of the first commit gives it)
        GET_COINS_IF_MIN_BET_IS_MISSED, // GetCoinsForMinBetCommand: coins granted when the balance misses the lowest bet (value chosen: no file of the first commit gives it)
        BEST_VALUE_BALANCE_CHECK_POPUP, // RunOutOfCoinsFlowCommand: the best-value offer as the balance check popup (value chosen: no file of the first commit gives it)
        BALANCE_CHECK_ONLY_PIGGY_POPUP, // RunOutOfCoinsFlowCommand: only the piggy bank as the balance check popup (value chosen: no file of the first commit gives it)
        GAME_FACELIFT_ENABLED,          // SlotContextInitializer: the machines' facelifted look (value chosen: no file of the first commit gives it)
        SendLogIdToSupport,         // OpenContactSupportCommand: the log id goes with the support mail (value chosen: no file of the first commit gives it)
        ShowBadge,                  // OpenBadgeUserAction: the in-app message opening the player's badges (value chosen: no file of the first commit gives it)
        BakeryMain,                 // OpenBakeryAction: the in-app message opening the bakery's main screen (value chosen: no file of the first commit gives it)
        PromoCode,                  // PromoCodeModule: the promo code service (else its stub) (value chosen: no file of the first commit gives it)
        GenericRecovery,            // GcpSettings: the generic recovery bonus among the gift bonuses (value chosen: no file of the first commit gives it)
        NewURLParameters,           // UrlParametersProvider: the about page's URL takes the newer parameters (value chosen: no file of the first commit gives it)
        HoHintsButton,              // OpenHoHintsOfferUserAction: the in-app message opening the hidden objects' hints offer (value chosen: no file of the first commit gives it)
        FavoritesAreaOpenButtonInApp, // OpenFavoritesAreaUserAction: the in-app message opening the favorites area (value chosen: no file of the first commit gives it)
        AdventuresOpenButtonInApp,  // OpenAdventureArenaUserAction: the in-app message opening the adventures map (value chosen: no file of the first commit gives it)
        ONBOARDING_PANEL,           // OnBoardingSidePanelActivator: the machines' on-boarding side panel (value chosen: no file of the first commit gives it)
        LevelUpAsPopup,             // LevelUpModelBuilder: the level up shown as a popup past the config's levels (value chosen: no file of the first commit gives it)
        HIDE_LOTTOFREE_WON_SMALL_POPUP, // LottoBonusFreeController: no small "you won" window after the free lotto's coins (value chosen: no file of the first commit gives it)
        Settings_SessionBasedRemoval, // SettingsSetProvider: the settings' "delete games automatically" row (value chosen: no file of the first commit gives it)
        Settings_AdPersonalization, // SettingsSetProvider: the settings' personalized ads row (value chosen: no file of the first commit gives it)
        lotto_progress_segmented,   // ShowLottoBonusReadyCommand: the lotto ready popup without the days count (LottoPromoPopup.AsReady's isExtraLotto) (value chosen: no file of the first commit gives it)
        lotto_bonus,                // ShowLottoBonusReadyCommand: the lotto bonus feature by the newer profile's key; not an alias of ENABLE_LOTTO_BONUS, since the provider keys a feature by its ToString() (value chosen: no file of the first commit gives it)
        ChristmasTheme,             // FaceliftTopPanelController: the top panel's Christmas background (value chosen: no file of the first commit gives it)
        UpdatedProfileIcon,         // FaceliftTopPanelController: the top panel's profile avatar (TopPanelProfileController) instead of the identity buttons (value chosen: no file of the first commit gives it)
        NewSlotoClubTopPanelItem,   // FaceliftTopPanelController: the newer sloto club item, without the top panel's club balance controller (value chosen: no file of the first commit gives it)
        CheaterByBet_V2_EligibilityFeatureId, // SegmentationTotalBetComponent: the machines' feature total bets from the eligibility service instead of the valued segmentation (value chosen: no file of the first commit gives it)
        LottoBonusPremiumSuperBall, // LottoBonusController: the premium lotto (with its super ball) offered after the free lotto (value chosen: no file of the first commit gives it)
        XmasThemed,                 // FaceliftBottomPanelController: the bottom panel's Christmas decorations; not an alias of ChristmasTheme, since the provider keys a feature by its ToString() (value chosen: no file of the first commit gives it)
        DeletionWithConfirmation,   // FaceliftModule: a game icon's long tap opens the game options popup (where deleting asks for confirmation) rather than the delete-with-confirmation popup at once (value chosen: no file of the first commit gives it)
        SlotoQuest = Adventures,    // AdventuresIconController: the adventures (SlotoQuest, "SQ") feature's new badge segment
        SlotoCard = SlotoCards,     // BottomLockIconControllersFactory: the sloto cards' locked icon (FeatureIconSegmentMap maps that icon to SlotoCards)
        BoardGame = SnakesAndLadders, // PaymentPageSnakeAndLaddersController: the board game (the "Snakes" topic) whose dice rolls the payment page shows
    }
}
