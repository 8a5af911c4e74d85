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
        PiggySlotoClubBonus = 64,

        // value chosen: no file of the sources gives it (the top panel's "no promotion running" state)
        NotAvailable = -1,

        // The promotions as the arena's GamePromotionExtensions (analytics pages) names them: jumbo_gifts_sp,
        // jumbo_coins_sp, jumbo_spins_sp are the jumbo free gifts/coins/spins; two_white_wedges_sp is TwoWhiteWedges.
        JumboGifts = JumboFreeGifts,
        JumboCoins = JumboFreeCoins,
        JumboSpins = JumboFreeSpins,
        SpecialPromotionNoFreeSpins_Fixed = TwoWhiteWedges,
        // value chosen: no file of the sources gives it (double_trs_sp, the doubled treasures promotion)
        DoubleTreasures = 100,
        // value chosen: no file of the sources gives it (mystery_gift, the mystery gift promotion and its trigger)
        MysteryGift = 101,
        MysteryGiftTrigger = 102,
        // The loyalty promotions as the arena's SRPromotionController names them: the loyalty SR promotion shows the
        // status boost badge, the boost-me trigger the double SP badge (MultiplySp, the multiplied status points).
        PromoLoyaltySR = StatusBoost,
        PromoBoostMeTrigger = MultiplySp,
        // The XP promotions as TopPanelPromotionSharingController names them (the XP popup's sharing; the analytics
        // pages say which: double_xp_sp, 10_levelup_sp), and the turbo special bonus as
        // BottomPanelPromotionSharingController names it (its data is TurboSpecialBonusData).
        PromoDoubleXpTrigger = MultiplyXp,
        PromoLevelUpXp = LevelBlast,
        Turbo = TurboSpecialBonus,
        // The promotions as the arena's top and bottom panel controllers name them: the piggy's day badge is the piggy
        // seed promotion, its happy hour/day the piggy's more coins (its data is PiggyMoreCoinsData); the special bonus
        // promotion is the multiplied special bonus (its multiplier is what GetSpecialBonusPromotionMultiplier reads), the
        // turbo the turbo special bonus (TurboSpecialBonusData), and the additional bonanza multiplier the doubled white
        // wedges (what GetWhiteMultiplier adds to the bonanza's multiplier).
        PiggyBoost = PiggySeed,
        PiggyHappyHour = PiggyMoreCoins,
        PromoSpecial = MultiplySpecialBonus,
        PromoTurbo = TurboSpecialBonus,
        PromAdditionalBonanzaMultiplier = DoubleWhiteWedges,
        // The coins sale as the arena's SalePromotionController names it (its "special" indication is the special sale).
        CoinsSale = Sale,
        // The multiplied status points as the arena's TrsPromotionsInBottomPanelController names them (the double SP badge).
        DoubleSp = MultiplySp,
        // The special bonus's promotions as the arena's FaceliftSpecialBonusTooltipsController names them (Turbo, Bonus,
        // Drink, in that order of weight) and as SpecialBonusPromotionInidicationBehaviour writes the server's ids (turbo,
        // double_white_wedges_boost, multiply_special_bonus).
        Bonus = MultiplySpecialBonus,
        turbo = TurboSpecialBonus,
        double_white_wedges_boost = DoubleWhiteWedges,
        multiply_special_bonus = MultiplySpecialBonus,
        // value chosen: no file of the sources gives it (the drinks-on-us promotion of the special bonus)
        Drink = 103,
        // The XP promotions as the arena's LevelPromotionController names them: the multiplied XP (its data is MultiplyXpData),
        // the double boom (DoubleBoomData) and the level-up promotion (as PromoLevelUpXp above).
        DoubleXp = MultiplyXp,
        TwiceBoom = DoubleBoom,
        LevelUpByMachine = LevelBlast,
        // The store bonus's promotion as the arena's StoreBonusTopPanelIndicatorController names it: the daily store bonus.
        StoreBonusPromotion = DailySoreBonus,
        // value chosen: no file of the sources gives it (the bold bet promotion, while it runs the top panel shows no
        // store bonus indication)
        BoldBet = 104,
        // value chosen: no file of the sources gives it (the TRS boost of a concrete lotto offer, LottoBonusControllerBase)
        TrsBonusConcreteOffer = 105,
        // The loyalty promotions of the top panel's rewards tooltip (TopPanelRewardTooltipsController): the status boost of
        // the daily bonus slots and the double status points of gold only. values chosen: no file of the sources gives them
        PromoDailyBonusSlots = 106,
        PromoGoldOnly = 107,
        // value chosen: no file of the sources gives it (the registration reminder promotion: while it runs a guest
        // may share, SharingSettings.SharingEnabled)
        RegistrationReminder = 108,
        // The gifts' promotions as the arena's GiftPromotionController names them (each with the share flag it pairs
        // with in PromoSettings): the jumbo gifts (IsPromoJumboGiftsShared), coins (IsPromoJumboCoinsShared) and spins
        // (IsPromoJumboSpinsShared) promotions.
        Gifts1000 = JumboFreeGifts,
        Coins20 = JumboFreeCoins,
        Gifts10 = JumboFreeSpins,
        // the mystery gift promotion once the user has activated it. value chosen: no file of the sources gives it
        MysteryGiftActivated = 109,
        // The mystery gift's multipliers as the friend scoreboard's gifting names them (the same pair MysteryGiftController
        // reads, in the same order; their data is MysteryGiftMultiplier): the win multiplier, else the in-game one-time one
        MysteryGiftMultiplier = MysteryGiftWinMultiplier,
        MysteryGiftOneTimeMultiplier = MysteryGiftInGameMultiplier,
        // The HR power promotion as the arena's BonusBoostersController names it: while it runs the bonanza badge shows the
        // doubled white wedges' multiplier (what GetWhiteMultiplier adds to the bonanza's)
        HrPower = DoubleWhiteWedges,
        // The special bonus's boost as StarDiceBonusController names it: while it runs the star dice shows the multiplied
        // special bonus's multiplier (what GetSpecialBonusPromotionMultiplier reads)
        Bonus_Special_EveningBonusBoost = MultiplySpecialBonus,
        // The lotto premium's promotions as the arena's ShowLottoBonusReadyCommand names them (by the server's ids): the
        // premium lotto's multiplier for all users and for premium users (their data is LottoBonusPremiumData)
        lotto_bonus_premium_multiplier_all = LottoPremiumMultiplyAll,
        lotto_bonus_premium_multiplier_premium = LottoPremiumMultiplyPremium,
        // The same promotions as LottoBonusPremiumController names them (in the same order: the one for all users first,
        // else the extra one for premium users; data LottoBonusPremiumData)
        LottoSpinPremium = LottoPremiumMultiplyAll,
        ExtraLottoSpinPremium = LottoPremiumMultiplyPremium
    }
}
