namespace BRITEVEX.Payments.API.Model
{
    /// <summary>
    /// список стандартных источников для транзакции
    /// </summary>
    public enum TransactionSourceType
    {
        /// <summary>
        /// внутриигровая покупка
        /// </summary>
        InApp = 1,
        
        /// <summary>
        /// Не хватает монет диалоговое окно 
        /// </summary>
        NotEnoughCoinsDialog,
        
        /// <summary>
        /// Непосредственно вкладка 
        /// </summary>
        DirectTab,
        
        /// <summary>
        /// Подарочная карта Использовать диалоговое окно 
        /// </summary>
        GiftCardRedeemDialog,
        
        /// <summary>
        /// запрос слота на предложение
        /// </summary>
        PersonalizedOffer,
        
        /// <summary>
        /// Сделка место
        /// </summary>
        DealSpot,
        
        /// <summary>
        /// Розыгрыши
        /// </summary>
        Raffle,
        
        /// <summary>
        /// Внутриигровая акция
        /// </summary>
        IngamePromotion,
        
        /// <summary>
        /// Кнопка "Купить монеты" 
        /// </summary>
        BuyCoinsButton,
        
        /// <summary>
        /// Включения
        /// </summary>
        Powerups,
        
        /// <summary>
        /// Бонус Диалог Завершения
        /// </summary>
        BonusCompletionDialog,
        
        /// <summary>
        /// Повторный бонус диалог
        /// </summary>
        ReplayBonusDialog,
        
        /// <summary>
        /// Купить Разблокировать машину Диалог
        /// </summary>
        BuyMachineUnlockDialog = 14,
        
        /// <summary>
        /// Быстрая покупка
        /// </summary>
        QuickBuy,
        
        /// <summary>
        /// Не хватает Денег Диалог
        /// </summary>
        NotEnoughMoneyDialog = 17,
        
        /// <summary>
        /// Копилка Диалог
        /// </summary>
        PiggyBankDialog = 25,
        
        /// <summary>
        /// Золотое вращения / боба мега
        /// </summary>
        GoldenSpinMegaBonus = 27,
        
        /// <summary>
        /// МСА
        /// </summary>
        Mca,
        
        /// <summary>
        /// Лобби Баннер
        /// </summary>
        LobbyBanner,
        
        /// <summary>
        /// Нижний Баннер
        /// </summary>
        BottomBanner,
        
        /// <summary>
        /// Баланс Площадь
        /// </summary>
        BalanceArea,
        
        /// <summary>
        /// Мини-игра После Покупку
        /// </summary>
        MiniGameAfterPurchase,
        
        /// <summary>
        /// Сбор всех страниц версии 3.5 согласно обратной связи 
        /// </summary>
        CollectAll,
        
        /// <summary>
        /// Мини-Игра после покупки Интро 
        /// </summary>
        MiniGameAfterPurchaseIntro = 35,
        
        /// <summary>
        /// Обновить бустеры
        /// </summary>
        RenewBooster = 38,

        /// <summary>
        /// Мобильный баннер
        /// </summary>
        MobileBanner,
        
        /// <summary>
        /// Буст меня
        /// </summary>
        BoostMe,
        
        /// <summary>
        /// HR Доллар
        /// </summary>
        HRPowerPopup,
        
        /// <summary>
        /// бустеры Покупка Успешно 
        /// </summary>
        BoostersPurchaseSuccessful = 43,

        /// <summary>
        /// Мини-игра после личного ассортимента
        /// </summary>
        MiniGameAfterPersonalOffer = 44,
        
        /// <summary>
        /// MCALeftBuyCoins
        /// </summary>
        McaLeftBuyCoins = 48,

        /// <summary>
        /// MCALeftPiggy
        /// </summary>
        McaLeftPiggy,

        /// <summary>
        /// MCALeftBoosters
        /// </summary>
        McaLeftBoosters = 50,
        
        /// <summary>
        /// LOTTO бонус Премиум
        /// </summary>
        LottoBonusPremium = 54,

        /// <summary>
        /// LOTTO Бонус Премиум Вы Уверены?
        /// </summary>
        LottoBonusPremiumAreYouSure = 55,

        LottoSpinPremiumBonus = LottoBonusPremium,
        LottoSpinPremiumBonusAreYouSure = LottoBonusPremiumAreYouSure,

        /// <summary>
        /// GCP Магазин Бонус Баннер
        /// </summary>
        GcpStoreBonusBanner = 58,
        
        /// <summary>
        /// MCALeft Магазин Бонус
        /// </summary>
        McaLeftStoreBonus,

        /// <summary>
        /// копилка Панель
        /// </summary>
        PiggyBankPanel = 61,
        
        /// <summary>
        /// копилка После Выходит Из Монет
        /// </summary>
        PiggyBankAfterOutOfCoins,

        /// <summary>
        /// золотое вращения Вы Уверены?
        /// </summary>
        GoldenSpinAreYouSure,

        /// <summary>
        /// GCP подарок После Покупку Баннер
        /// </summary>
        GcpGiftAfterPurchaseBanner,

        /// <summary>
        /// МегаБонус Буст Меня попап
        /// </summary>
        MegaBonusBoostMePopup = 74,

        /// <summary>
        /// секунда валюта баланса кнопку
        /// </summary>
        SecondCurrencyBalanceButton = 82,

        /// <summary>
        /// PromoCode
        /// </summary>
        PromoCode = 86,

        /// <summary>
        /// InAppPromoCode
        /// </summary>
        PromoCodeFromInApp = 89,

        /// <summary>
        /// NotEnoughSecond валюта
        /// </summary>
        NotEnoughSecondCurrency = 95,

        /// <summary>
        /// кнопка нижней панели 
        /// </summary>
        BottomBarButton = 97,

        PersonalOfferFacelift = 151,
        PersonalOffer_Pop_Up = PersonalOfferFacelift,
        
        HintOffer = 152,

        /// <summary>
        /// future milestone
        /// </summary>
        HotTodayInApp = 155,

        ChallengesExtraSpins = 160,
        GemsMissionsPowerUp = 161,
        
        FarmDog = 162,
        FarmDogProgress = 167,
        
        HeroesCooldown = 168,
        
        RollingOffer = 169,
        
        ROOGFarmDog = 170,
        ROOGFarmDogProgress = 171,
        ROOGGemsMissionsPowerUp = 172,
        
        InAppOpenPaymentPageGems = 100,
        CashbackButton = 105,
        SlotoClubArena = 106,
        PaymentPageUpdatedPopup = 108,
        PiggyBankOutOfCoinsBestValueFlow = 116,
        PiggyBankOutOfCoinsOnlyPiggyFlow = 117,
        Deeplink = 118,
        RestoreYourBalance = 120,
        RestoreYourBalanceAreYouSure = 121,
        BlastOffer = 127,
        
        ROOGHeroesCooldown = 173,
        ROOGChallengesExtraSpins = 174,
        
        SaveTimeMachine = 175,
        ROOGSaveTimeMachine = 176,
        
        DecoyOffer = 177,
        
        Civil3Guard = 180,
        Civil3GuardProgress = 181,
        ROOGCivil3Guard = 182,
        ROOGCivil3GuardProgress = 183,
        
        BallinkoDeluxe = 186,
        
        /// <summary>
        /// бд - это вы уверены? 
        /// </summary>
        BallinkoDeluxeAreYouSure = 188,

        LeprechaunInfo = 196,
        
        /// <summary>
        /// Шанс выиграть PREMIUM GAMES за ГЕМЫ
        /// </summary>
        SnakeShield = 189,
        ROOGSnakeShield = 206,
        
        /// <summary>
        /// 58303
        /// </summary>
        The69FunGameManiaForGems = 197,
        
        /// <summary>
        /// 58307
        /// </summary>
        The69FunBlondsForGems = 198,
        
        /// <summary>
        /// 58303
        /// </summary>
        ROOGThe69FunGameManiaForGems = 199,
        
        /// <summary>
        /// 58307
        /// </summary>
        ROOGThe69FunBlondsForGems = 200,
        
        /// <summary>
        /// 58307
        /// </summary>
        The69FunGirlsForFunPoints = 201,
        
        /// <summary>
        /// 58303
        /// </summary>
        The69FunGameManiaForFunPoints = 202,
        
        /// <summary>
        /// 58307
        /// </summary>
        The69FunGirlsUpgradeForFunPoints = 203,
        
        /// <summary>
        /// 58303
        /// </summary>
        The69FunGameManiaUpgradeForFunPoints = 204,

        /// <summary>
        /// 58235
        /// </summary>
        DoorsPayment = 205,
        
        /// <summary>
        /// 50031
        /// </summary>
        ChallengesPointsBarPlusFromUserAction = 208,
        
        /// <summary>
        /// 15993 imply deprecated
        /// </summary>
        PetStoreBoxPurchase,
        
        /// <summary>
        /// 50032
        /// </summary>
        ChallengesPointsBarPlusFromMilestone = 212,
        
        /// <summary>
        /// 58360
        /// </summary>
        ROOGGiftCards = 214,
        
        /// <summary>
        /// 58341
        /// </summary>
        AdditionalGiftCards = 213,
        
        HiddenObjectExtraTime = 219,
        ROOGHiddenObjectExtraTime = 220,
        PersonalOfferBanner = 225,
        DoubleOffer = 235,
        BallinkoHeatDeluxe = 236,
        BallinkoHeatDeluxeAreYouSure = 237,
        
        /// <summary>
        /// Эмодзи (+3 Бесплатное Вращение + 3 Коаксиального)
        /// </summary>
        ShinySlotoCityGameExtraPicks = 244,
        ROOGShinySlotoCityGameExtraPicks = 245,
        
        /// <summary>
        /// Выбор Истории
        /// </summary>
        StoriesChoice = 247,
        
        ROOGStoriesChoice = 248,
        
        /// <summary>
        /// Movies(+3 Free Spins +3 Sepia))
        /// </summary>
        ShinyTVGameExtraPicks = 217,
        ROOGShinyTVGameExtraPicks = 218,
        
        /// <summary>
        /// Список желаний (магазин Праздники)
        /// </summary>
        ShinyCelebrationsGameExtraPicks = 249,
        
        /// <summary>
        /// (roog version)
        /// </summary>
        ROOGShinyCelebrationsGameExtraPicks = 250,

        AuctionBoostItems = 251,
        ROOGAuctionBoostItems = 252,

        PuzzleStoreBoxPurchase = 254,

        DashesMaxPurchaseButton = 255,
        
        AstrologyOneWeekGameMania = 256,
        AstrologyOneWeekFireEvent =257,

        ROOGAstrologyOneWeekGameMania = 258,
        ROOGAstrologyOneWeekFireEvent = 259,
        
        AstrologyAirEvent = 260,
        AstrologyGameMania = 261,
        AstrologyFireEventUpgrade = 262,
        AstrologyGameManiaUpgrade = 263,
        
        /// <summary>
        /// Clans
        /// </summary>
        ClansMascot = 264,
        
        XHunt = 265,
        
        SilverLion2TapGame = 266,
        
        /// <summary>
        /// 59442
        /// </summary>
        SilverLion2TapGameAreYouSurePopup = 267,

        /// <summary>
        /// 62401
        /// </summary>
        ROOGClansMascot = 284,
        
        /// <summary>
        /// 58344 В ROOG версия
        /// </summary>
        ROOGBoosterBonusEpisodes2 = 285,
        
        /// <summary>
        /// 56130 случай, когда игрок потерял мини-игру
        /// </summary>
        ExternalGamesSlotoshowMinigameLoose = 286,
        
        /// <summary>
        /// 56126 ROOG version
        /// </summary>
        ROOGExternalGamesSlotoshowMinigame = 287,
        
        ShinyTreeOffer = 288,
        
        /// <summary>
        /// 70157
        /// </summary>
        SweetToothFactoryPowerUp = 289,
        
        /// <summary>
        /// 70898
        /// </summary>
        ROOGSweetToothFactoryPowerUp = 290,
        
        /// <summary>
        /// 76639
        /// </summary>
        CasinoGuard = 291,
        
        /// <summary>
        /// 69911
        /// </summary>
        QuickBuyOfferWidget = 292,
        
        /// <summary>
        /// 71083 Saga Progression Booster
        /// </summary>
        SagaProgressionBooster = 293,
        SagaExtraSpinsBooster = 294,
        ROOGSagaProgressionBooster = 295,
        ROOGSagaExtraSpinsBooster = 296,
        
        QuickBuyOfferPopup = 297,
        ROOGPersonalOfferFacelift = 298,
        
        /// <summary>
        /// 76642
        /// </summary>
        CasinoGuardSpinBoosterArena = 299,
        
        PaymentPageOffer = 300,
        
        /// <summary>
        /// 66419
        /// </summary>
        PlayerProfile = 301,
        
        CasinoGuardSpinBoosterRaid = 302,
        SlotoHeroesComingSoonPurchase = 303,
        SlotoHeroesSilverLionBoxPurchase = 304,
        CasinoGuardSpinBoosterRaidAlert = 305,
        
        /// <summary>
        /// 64574
        /// </summary>
        HiddenObjectBulbIndicator = 306,
        
        /// <summary>
        /// 64576
        /// </summary>
        HiddenObjectAutoPo = 307,

        InAppMessageN1X2,

        PotentialMatchPopup,
        StoreBonus = GcpStoreBonusBanner,
        // value chosen
        PiggyBankInApp = 310,
        SlotBundle = InApp,
        SlotBooster = InApp,

        // value chosen
        NotEnoughCoins = NotEnoughMoneyDialog,
        OutOfCoins = NotEnoughCoinsDialog,
        OutOfCoins_piggybank = PiggyBankAfterOutOfCoins,
        OutOfCoins_recommendation = PiggyBankOutOfCoinsBestValueFlow,
        OutOfCoins_piggybank_recommendation = PiggyBankOutOfCoinsOnlyPiggyFlow,
        // value chosen
        OutOfCoinsBiddClub = PiggyBankAfterOutOfCoins,
        // value chosen
        LevelBoostAppeal = BoostMe,
        RedeemPromoCode = PromoCodeFromInApp,
        GemsBundle = InAppOpenPaymentPageGems,
        MessageCenter = InAppMessageN1X2,
        // value chosen
        AfterBuyOfferPackage = 400,
        // value chosen
        HrBonanzaBoostMeBottomPanel = 401,
        // value chosen
        HrPowerBottomPanel = 402,
        RaffelsPopUp = Raffle,
        TopPanel_CoinBalance = BuyCoinsButton
    }
}
