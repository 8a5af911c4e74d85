namespace BRITEVEX.Promotions.Model
{
    /// <summary>
    /// Список игровых промоушенов loyalty-сервиса
    /// </summary>
    public enum GamePromotion
    {
        None = 0,
        MultiplyXp = 1,
        LevelBlast = 2,
        DoubleBoom = 3,
        TwoWhiteWedges = 4,
        DoubleFreeCoinsGift = 5,
        MultiplyLucyGift = 6,
        JumboFreeSpins = 7,
        TurboSpecialBonus = 8,
        WallFeed = 9,
        MultiplySr = 10,
        LevelBump = 11,
        DoubleWhiteWedges = 12,
        PiggySeed = 13,
        StatusBoost = 14,
        HigherMaxBet = 15,
        Tournamania = 16,
        Sale = 17,
        PtuGames = 18,
        MultiplySp = 19,
        JumboFreeCoins = 20,
        JumboFreeGifts = 21,
        ShareFromUi = 22,
        PiggyMoreCoins = 23,
        MultiplySpecialBonus = 24,
        LuckySpin = 25,
        CollectAll = 26,
        LottoPremiumMultiplyAll = 27,
        LottoPremiumMultiplyPremium = 28,
        GetMore = 29,
        HeroWidget = 30,
        MysteryGiftWinMultiplier = 31,
        MysteryGiftInGameMultiplier = 32,
        DailySoreBonus = 33,
        GameMania = 34,
        MegaBonusFriendsMultiplier = 35,
        BlackWedgeMultiplier = 43,

        ChooseYourPromoMgap = 56,
        ChooseYourPromoPiggy = 55,
        PiggySlotoClubBonus = 64
    }
}
