namespace BRITEVEX.Shared.API.Model.Lobby
{
    public enum GameFeature
    {
        None = 0,
        Loyalty = 2,
        Reminders = 4,
        Tournamania = 5,
        // The tournaments button of the arena's bottom panel (InitTournamaniaButton) names it so.
        Tournaments = Tournamania,
        ReplayBonus = 9,
        BuyUnlockMachine = 13,
        PersonalOffers = 20,
        ReplayBonusSpecificMessage = 24,
        AutoSpin = 26,
        SecretAutoPlay = AutoSpin,
        NoOutOfCoinsDialog = 52,
        RespinMegaBonus = 55,
        SpecialBonusShorterIteration = 57,
        TotalRewardsSystem = 67,
        MiniGameAfterPurchase = 72,
        ClassicRoom = 76,
        PiggyBank = 78,
        PiggyBankCap = 79,
        LottoBonus = 81,
        LucyBonus = 90,
        TotalRewardsSystemOneClient = 92,
        PromoSale = 104,
        GoldenSpin = 113,
        GoldenAndRespinGroupC = 114,
        POCrossOutDiscount = 119,
        POCrossOutQuantity = 120,
        EnabledCollectAllButton = 124,
        InviteFriendsSendGiftsTriggers = 126,
        LobbyBannerUseSecondSet = 131,
        CollectAllFunctionality = 133,
        SocialNetworkSegmentation = 134,
        PromoCollectAll = 135,
        TwoWhiteWedges = 137,
        MiniGameAfterPurchaseUIIndication = 153,
        Boosters = 154,
        POCustomButtonText = 166,
        DeleteGamesAutomatically = 167,
        MiniGameAfterPersonalOffer = 168,
        // features the load job asks about; the ids are free ones of this list (the server stand-in names them by these)
        SpecialBonus = 3,
        SlotoClassic = 6,
        MachinesCleaner = 7,
        // The classic room as ArenaController names it.
        FeatureClassicRoom = ClassicRoom,
        // features the top panel and its promotion controller ask about; value chosen: no file of the sources gives it (free ids of this list)
        LuckySpinOffer = 169,
        PiggyBank_PiggyGaugeOnLobby = 170,
        PurchaseCoins_MGAP_Indication = 171,
        PromotionLevelBlastBoostMeUI = 172,
        UIFixElementsOverlap = 173,
        PromotionTopSaleOfferUI = 174,
        PromotionLuckyBowOfferUI = 175,
        BoosterPackOptIn = 176, // value chosen: no file of the sources gives it
        RespinMetricsPhase1 = 177, // value chosen: no file of the sources gives it
        AutomaticGameRestore = 178, // the settings popup asks about it; value chosen: no file of the sources gives it
        // The arena's BonusController: the 3-hour special bonus power and the mega bonus's boost-me coins offer.
        // value chosen: no file of the sources gives it (free ids, apart from the ones above)
        Hr3 = 301,
        BoostMeCoins = 302,
        // The packs store tab of the arena's InAppMessageController. value chosen: no file of the sources gives it
        LightitoPacks = 303,
        // The features as the arena's BottomPanelPromotionController names them: the two white wedges, the collect-all
        // gifts promotion ("open to all"), the boost-me offer, and the last hourly-bonus power of its chain (the same
        // place BonusController gives Hr3).
        Null = None,
        TwoWhiteWedgesPromo = TwoWhiteWedges,
        SeasonalPromo = PromoCollectAll,
        IsBoostMeEnabled = BoostMeCoins,
        HourlyXWhenShareForMoreMinutes = Hr3,
        // the collect-all button of the arena's gifts popup
        GiftsCollectAll = CollectAllFunctionality,
        // The machines' BalanceCheckController: the store's payment page opened in place of the out-of-coins dialog
        // (the same meaning as NoOutOfCoinsDialog), and breaking the piggy bank offered from the cash window.
        StorePaymentPage = NoOutOfCoinsDialog,
        PiggyBankBreakFromCashWindow = 311, // value chosen: no file of the sources gives it
        // ArenaLoadingController's names for the two features LoadController reads at the same places of its load: the
        // lotto state of the hourly bonus and the sloto classic room's info.
        HourlyBonusAvailable = SpecialBonus,
        SlotoClassicRoom = SlotoClassic,
        // BuyPersonalOfferV2Controller's names: the lucky spin in the offer (the top panel's LuckySpinOffer), the base price
        // and the coins before the bonus crossed out (POCrossOutDiscount, POCrossOutQuantity), the button's own text
        // (POCustomButtonText), and three features no other name stands for. value chosen: no file of the sources gives it
        LuckySpin = LuckySpinOffer,
        // PersonalOfferButtonController's (HeistDark) name of the same lucky spin offer flag it hands the button
        PersonalOffer_HighRoller = LuckySpinOffer,
        PersonalOfferShowBasePrice = POCrossOutDiscount,
        PersonalOfferBonusInfo = POCrossOutQuantity,
        PersonalOfferAcceptNowButton = POCustomButtonText,
        RaffleTickets_PersonalOffer_PerRaffle = 321,
        StampCardsV2 = 322,
        StampCardIndicationFixes = 323,
        // AfterPurchaseBonusIndicatorsService: the payment page's after-purchase indications, the mini game after purchase
        // (MiniGameAfterPurchaseUIIndication) and the drinks-on-us cocktail. value chosen: no file of the sources gives it
        PAYMENT_PAGE_MGAP_BONUS = MiniGameAfterPurchaseUIIndication,
        PAYMENT_PAGE_COCKTAIL_BONUS = 324,
        ClubPointsNotifications = 325, // ShowSlotoClubNotificationCommandDecorator: club points shown as in-game notifications (value chosen: no file of the sources gives it)
        TriviaTeaser = 326, // TriviaTeaserFeatureStarter starts the trivia teaser with it (value chosen: no file of the sources gives it)
        // BuyCoinsResultCommand's names for the two stamp card features whose expiry it refreshes after a purchase: the same
        // check BuyPersonalOfferV2Controller makes by StampCardsV2 / StampCardIndicationFixes.
        StampStamping = StampCardsV2,
        StampRewardRound = StampCardIndicationFixes,
        Raffles = 327, // the raffles feature RafflesScreenController checks (value chosen: no file of the sources gives it)
        RAFFLES = Raffles, // PaymentPageRafflesController's name for it
        FtFullOnboarding = 335, // the full onboarding of a new user WelcomeBonusSettings checks (value chosen: no file of the sources gives it)
        FtTutorial = 336, // the first-time tutorial WelcomeBonusSettings checks with it (value chosen: no file of the sources gives it)
        // GetUpdatedFeaturesExtender: the features it asks the lobby for again on the way back to the lobby, which the
        // server may have switched on or off since the login. value chosen: no file of the sources gives it
        DailyBonus = 337,
        WheelOfFreegas = 338,
        FirstSaleADS = 339,
        ShowOffer = 340,
        MegaBonus = 341,
        MissionsChallenges = 342,
        HighRoller = 343,
        SagaBonus = 344,
        Adventure = 345,
        Mystery_Places = 346,
        PopPromo = 347,
        Blast = 348,
        NewServerCBBS = 349,
        FriendsTribesheMissions = 350,
        TrsEvent = 351,
        FloatingFeatureBuilding = 352,
    }
}
