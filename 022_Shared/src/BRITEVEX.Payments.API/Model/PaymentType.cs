namespace BRITEVEX.Payments.API.Model
{
    /// <summary>
    /// Тип аттрибуте для Страници покупок
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// неопределенный
        /// </summary>
        Unknown = -1,
        
        /// <summary>
        /// монеты
        /// </summary>
        Coins = 1,

        Classic = Coins,
        
        /// <summary>
        /// Золотое вращения
        /// </summary>
        GoldenSpin = 4,
        
        /// <summary>
        /// Лаки спин
        /// </summary>
        LuckySpin = 8,
        
        /// <summary>
        /// сбить Копилку
        /// </summary>
        BreakPiggyBank = 7,
        
        /// <summary>
        /// Левел бум в мегапопапе
        /// </summary>
        LevelBoom = 9,
        
        /// <summary>
        /// Мега бонанза в мегапопапе
        /// </summary>
        MegaBonanza = 10,
        
        /// <summary>
        /// Стар дайс в мегопопапе
        /// </summary>
        StarDice = 11,
        
        /// <summary>
        /// Лого бонус премиум
        /// </summary>
        LottoBonusPremium = 13,

        LottoPremium = LottoBonusPremium,
        
        /// <summary>
        /// ударить мегу
        /// </summary>
        MegaBonusBoostMePopup = 14,
        
        /// <summary>
        /// Восстановление
        /// </summary>
        RestoreYourBalance = 28,
        
        /// <summary>
        /// взрыва предложит
        /// </summary>
        BlastOffer = 34,
        
        /// <summary>
        /// покупка "Нужны подсказки?"
        /// </summary>
        HintOffer = 43,

        /// <summary>
        /// "Пополните гемов"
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
        /// Бэллинко Эксклюзив
        /// </summary>
        BallinkoDeluxe = 71,
        
        /// <summary>
        /// Змейка
        /// </summary>
        SnakeShield = 73,

        /// <summary>
        /// покупка через платёжный вызов Магазин
        /// </summary>
        PersonalOffer = 100,
        
        /// <summary>
        /// покупка через платёжный вызов Генерал-магазин Еженедельно
        /// </summary>
        PersonalOfferWithJourney = 101,

        // value chosen
        CreditCard = PersonalOffer,
        PersonalOfferV2 = PersonalOffer,
        
        /// <summary>
        /// Дверей Дополнительные Билеты
        /// </summary>
        DoorsExtraTickets = 123,
        
        ChallengesPointsBarPlus = 124,
        
        /// <summary>
        /// магазин историй
        /// </summary>
        Stories = 142,
        
        /// <summary>
        /// 55466 - XHuntPass
        /// </summary>
        XHuntPass = 152,
        
        /// <summary>
        /// 59442
        /// </summary>
        SilverLion2Premium = 161,
        
        /// <summary>
        /// 76626
        /// </summary>
        CasinoGuard = 166
    }
}
