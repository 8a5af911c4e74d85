namespace BRITEVEX.Payments.API.Model
{
    /// <summary>
    /// Api Страниц покупко
    /// </summary>
    public enum PaymentPageType
    {
        /// <summary>
        /// Нету
        /// </summary>
        Unknown = 0,
      
        /// <summary>
        /// Монеты
        /// </summary>
        Coins = 1,
        EarnChips = Coins, // value chosen
        FlatDiscounted = Coins, // value chosen

        // value chosen
        Gems = 2,
        GemsNew = GemsV2,
        
        /// <summary>
        /// Золотого вращения
        /// </summary>
        GoldenSpin = 4,
        
        /// <summary>
        /// Удвоение
        /// </summary>
        ReSpinMegaBonus = 5,
        
        /// <summary>
        /// Разбить копилка
        /// </summary>
        BreakPiggyBank = 7,
        
        /// <summary>
        /// Бонус-игра на удачу
        /// </summary>
        LuckySpin = 8,
        
        /// <summary>
        /// Мощи
        /// </summary>
        Boosters = 11,
        
        /// <summary>
        /// LOTTO бонус
        /// </summary>
        LottoBonusPremium = 13,

        LottoPremium = LottoBonusPremium,
        
        /// <summary>
        /// Удвоения
        /// </summary>
        MegaBonusBoostMePopup = 17,
        
        /// <summary>
        /// Предложить
        /// </summary>
        Offers = 24,

        // value chosen
        Po4Iap = Offers,
        
        /// <summary>
        /// Восстановить Ваш Баланс
        /// </summary>
        RestoreYourBalance = 28,
        
        /// <summary>
        /// V2 Coins Store
        /// </summary>
        CoinsV2 = 30,
        
        /// <summary>
        /// Мощи V2
        /// </summary>
        BoostersV2 = 31,

        /// <summary>
        /// Опубликовать популярное предложение
        /// </summary>
        BlastOffer = 34,
        
        /// <summary>
        /// покупка "Нужны подсказки?"
        /// </summary>
        HintOffer = 43,

        /// <summary>
        /// Заправка гемов
        /// </summary>
        SecondCurrencyOffer = 46,

        /// <summary>
        /// Закончился Ваш Баланс! Хочешь 5x Гемс?
        /// </summary>
        RunOutOfSecondCurrencyOffer = 47,
        
        /// <summary>
        /// Extend Challenge
        /// </summary>
        ExtendChallenge = 50,
        
        /// <summary>
        /// Продукт для собаки
        /// </summary>
        AdventurePowerUp = 52,
        
        /// <summary>
        /// покупка собаки
        /// </summary>
        DogForGems = 53,
        
        /// <summary>
        /// покупка времени для машины времени
        /// </summary>        
        TimeMachine = 54,
        
        /// <summary>
        /// покупка продвинутого прогресса
        /// </summary>
        DogProgressiveForGems = 57,
        
        /// <summary>
        /// ожидания у Героев
        /// </summary>
        HeroesCooldown = 60,
        
        /// <summary>
        /// катануя оффер
        /// </summary>
        RollingOffer = 61,
        
        /// <summary>
        /// V2 Gems Store
        /// </summary>
        GemsV2 = 62,
        
        /// <summary>
        /// покупка охранника карты
        /// </summary>
        Civil3GuardMap = 63,
        
        /// <summary>
        /// покупка охранника у слота
        /// </summary>
        Civil3GuardSlot = 64,


        The69FunStore = 70,
        
        /// <summary>
        /// Бэллинко Эксклюзив
        /// </summary>
        BallinkoDeluxe = 71,
        
        /// <summary>
        /// Змейка
        /// </summary>
        SnakeShield = 73,
        
        /// <summary>
        /// Подарки доп
        /// </summary>
        AdditionalGiftCards = 80,
        
        /// <summary>
        /// Улучшите сегодняшний рейтинг с помощью ЭТИХ МОЩНЫХ ПРЕДЛОЖЕНИЙ!
        /// </summary>
        AstrologyStore = 90,
        
        /// <summary>
        /// Левый предложения
        /// </summary>
        AstrologyStoreLeftSideExtraPromo = 91,
        
        /// <summary>
        /// Правый предложения
        /// </summary>
        AstrologyStoreRightSideExtraPromo = 92,
        
        /// <summary>
        /// Буст для конфеты
        /// </summary>
        SweetToothPowerUp = 93,

        /// <summary>
        /// расширенные игры - даблер множитель
        /// </summary>
        MultiplyingWilds = 94,

        /// <summary>
        /// расширенные игры - дополнительные бесплатные спины
        /// </summary>
        RegularFreeSpins = 95,

        /// <summary>
        /// расширенные игры - высокий символ
        /// </summary>
        HighSymbols = 96,

        /// <summary>
        /// расширенные игры - VIP дикий
        /// </summary>
        VipWilds = 97,

        /// <summary>
        /// extended games - sticky wild
        /// </summary>
        StickyWilds = 98,

        /// <summary>
        /// extended games - random wild 
        /// </summary>
        RandomWilds = 99,


        WanderingWilds = 100,

        StickyMultiplyingWilds = 101,

        WanderingHighWilds = 102,

        RandomMultiplyingWilds = 103,

        MultiplyingHighWilds = 104,
        
        /// <summary>
        /// Дверей Дополнительные Билеты
        /// </summary>
        DoorsExtraTickets = 123,
        
        ChallengesPointsBarPlus = 124,
        
        /// <summary>
        /// магазин покупки питомца
        /// </summary>
        PetStoreBuyBox = 125,
        
        /// <summary>
        /// магазин монетизации питомца
        /// </summary>
        PetStoreUpgradeBox = 126,
        
        HiddenObjectExtraTime = 130,
        
        BallinkoHeatDeluxe = 132,
        
        PuzzleGameOutOfGems = 135,
        
        ShinySlotoCityGameExtraPicks = 138,
        
        /// <summary>
        /// Фильмы (+3 Бесплатное Вращение + 3 Сепии)
        /// </summary>
        ShinyTVGameExtraPicks = 140,
        
        AuctionsPromoOffer = 141,
        
        PuzzleStoreBuyBox = 143,
        
        PuzzleStoreGemsOffer = 144,
        
        ShinyCelebrationsGameExtraPicks = 150,
        
        /// <summary>
        /// 55466 - XHuntPass
        /// </summary>
        XHuntPass = 152,
        
        SlotoShowExtraPicks = 154,
        
        ClansMascot = 157,
        
        ROOGBoosterBonusEpisodes2HighLifeMistery = 160,
        
        /// <summary>
        /// 59442
        /// </summary>
        SilverLion2Premium = 161,
        
        ShinyTreeOffer = 162,
        
        /// <summary>
        /// 71633
        /// </summary>
        SlotoHeroesStoreBuyBox = 163,
        
        /// <summary>
        /// 71083 Saga Progression Booster
        /// </summary>
        SagaProgressionBooster = 164,
        
        SagaExtraSpinsBooster = 165,
        
        /// <summary>
        /// 76626
        /// </summary>
        CasinoGuard = 166,
        
        /// <summary>
        /// 76642
        /// </summary>
        CasinoGuardSpinBooster = 168,
        // value chosen
        GiftAfterPurchasePopup = 169,
        GiftAfterPurchasePackage = 170,
        FirstBuyOffer = 171,
    }
}
