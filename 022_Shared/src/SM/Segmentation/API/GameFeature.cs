namespace SM.Segmentation.API
{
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
        DailyChallengeNotification,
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
        PaymentPageUpdatedPopup,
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
        PaymentsV3,                 // value chosen: no file of the sources gives it
        CheatPanel,                 // value chosen: no file of the sources gives it
        ClassicRoomInApp,           // value chosen: no file of the sources gives it
        DrinkOnUs3Cocktails,        // value chosen: no file of the sources gives it
        GET_COINS_IF_MIN_BET_IS_MISSED, // value chosen: no file of the sources gives it
        BEST_VALUE_BALANCE_CHECK_POPUP, // value chosen: no file of the sources gives it
        BALANCE_CHECK_ONLY_PIGGY_POPUP, // value chosen: no file of the sources gives it
        GAME_FACELIFT_ENABLED,          // value chosen: no file of the sources gives it
        SendLogIdToSupport,         // value chosen: no file of the sources gives it
        ShowBadge,                  // value chosen: no file of the sources gives it
        BakeryMain,                 // value chosen: no file of the sources gives it
        PromoCode,                  // value chosen: no file of the sources gives it
        GenericRecovery,            // value chosen: no file of the sources gives it
        NewURLParameters,           // value chosen: no file of the sources gives it
        HoHintsButton,              // value chosen: no file of the sources gives it
        FavoritesAreaOpenButtonInApp, // value chosen: no file of the sources gives it
        AdventuresOpenButtonInApp,  // value chosen: no file of the sources gives it
        ONBOARDING_PANEL,           // value chosen: no file of the sources gives it
        LevelUpAsPopup,             // value chosen: no file of the sources gives it
        HIDE_LOTTOFREE_WON_SMALL_POPUP, // value chosen: no file of the sources gives it
        Settings_SessionBasedRemoval, // value chosen: no file of the sources gives it
        Settings_AdPersonalization, // value chosen: no file of the sources gives it
        lotto_progress_segmented,   // value chosen: no file of the sources gives it
        lotto_bonus,                // value chosen: no file of the sources gives it
        ChristmasTheme,             // value chosen: no file of the sources gives it
        UpdatedProfileIcon,         // value chosen: no file of the sources gives it
        NewSlotoClubTopPanelItem,   // value chosen: no file of the sources gives it
        CheaterByBet_V2_EligibilityFeatureId, // value chosen: no file of the sources gives it
        LottoBonusPremiumSuperBall, // value chosen: no file of the sources gives it
        XmasThemed,                 // value chosen: no file of the sources gives it
        DeletionWithConfirmation,   // value chosen: no file of the sources gives it
        SlotoQuest = Adventures,
        SlotoCard = SlotoCards,
        BoardGame = SnakesAndLadders,
    }
}
