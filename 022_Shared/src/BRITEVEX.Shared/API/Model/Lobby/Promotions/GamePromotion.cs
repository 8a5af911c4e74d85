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
        // The gifts' collect-all promotion as the arena's bottom panel names it (it tracks "/lobby/gifts/collect_all").
        Global_GCFE_100 = CollectAll,
        // The hourly bonus's promotions as the arena's BonusController names them: the turbo (shorter wait) and the
        // doubled coins of the special bonus.
        Promo_Hr_Double_Time = TurboSpecialBonus,
        HrDoubleCoins = MultiplySpecialBonus,
        // The promotions as the arena's BottomPanelPromotionController (a Unity port) names them; its analytics pages
        // say which: jumbo_gifts, jumbo_coins, jumbo_spins, collect_all, turbo_special_bonus, two_white_wedges, and the
        // special bonus's x2 tooltip (QuadrupleYourBets); Social is the share-from-UI promotion.
        Null = None,
        Social = ShareFromUi,
        DoubleYourSpinsAndGiveYourFriendsFreeBonusSpins = JumboFreeGifts,
        DoubledCoinsAndSharedCoinsGifts = JumboFreeCoins,
        DoubledSpinsAndSharedSpinsGifts = JumboFreeSpins,
        CollectAllAndGiveYourFriendsAChance = CollectAll,
        DoubleYourBetsAndEarnSpecialTurboBonus = TurboSpecialBonus,
        TwoWhiteWedgesPromo = TwoWhiteWedges,
        QuadrupleYourBets = MultiplySpecialBonus,

        // The promotions' names as the arena's TopPanelPromotionController writes them (the server's ids): multiply_xp is
        // MultiplyXp, double_sp the multiplied status points (MultiplySp), fan_page the share-from-UI promotion (its
        // caller keeps it in _isShareFromUIEnabled). value chosen: no file of the sources gives it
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
