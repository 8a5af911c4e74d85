namespace BRITEVEX.Shared.API.Model.Lobby.Promotions
{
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
        PtuGames = 18,
        MultiplySp = 19,
        JumboFreeCoins = 20,
        JumboFreeGifts = 21,
        ShareFromUi = 22,
        PiggyMoreCoins = 23,
        MultiplySpecialBonus = 24,
        CollectAll = 26
    }
}
