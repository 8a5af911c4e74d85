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
        CollectAll = 26,

        // The promotions' names as the arena's TopPanelPromotionController writes them (the server's ids): multiply_xp is
        // MultiplyXp, double_sp the multiplied status points (MultiplySp), fan_page the share-from-UI promotion (its
        // caller keeps it in _isShareFromUIEnabled). value chosen: no file of the first commit gives it
        none = None,
        multiply_xp = MultiplyXp,
        level_blast = LevelBlast,
        double_boom = DoubleBoom,
        piggy_seed = PiggySeed,
        status_boost = StatusBoost,
        double_sp = MultiplySp,
        fan_page = ShareFromUi,
        piggy_more_coins = PiggyMoreCoins
    }
}
