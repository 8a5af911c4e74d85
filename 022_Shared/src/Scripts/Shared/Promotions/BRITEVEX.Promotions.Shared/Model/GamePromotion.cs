/*
 * Game promotion ids as an int enum: base values 0 to 35, a few higher base values, NotAvailable
 * at -1, added values 100 to 109, and many aliases that reuse existing values.
 */
namespace BRITEVEX.Promotions.Model
{
    /// <summary>
    /// Список игровых промоушенов loyalty-сервиса
    /// </summary>
    public enum GamePromotion
    {
        /// <summary>
        /// None is 0, the default of an unset field; NotAvailable is -1, and because Enum.GetValues
        /// sorts by unsigned value it lists -1 after 109.
        /// </summary>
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
        /// <summary>
        /// Values jump from 35 to 43 here, so ints 36 to 42 cast to this enum give unnamed values;
        /// Enum.IsDefined tells them apart.
        /// </summary>
        BlackWedgeMultiplier = 43,

        /// <summary>
        /// Declared out of numeric order; Enum.GetValues still yields ChooseYourPromoPiggy (55)
        /// before this member (56).
        /// </summary>
        ChooseYourPromoMgap = 56,
        ChooseYourPromoPiggy = 55,
        PiggySlotoClubBonus = 64,

        // value chosen
        NotAvailable = -1,
        /// <summary>
        /// From here most names are aliases, so one int can map to several names; for example,
        /// ToString on 8 may give TurboSpecialBonus, Turbo, PromoTurbo or turbo.
        /// </summary>
        JumboGifts = JumboFreeGifts,
        JumboCoins = JumboFreeCoins,
        JumboSpins = JumboFreeSpins,
        SpecialPromotionNoFreeSpins_Fixed = TwoWhiteWedges,
        // value chosen
        DoubleTreasures = 100,
        // value chosen
        MysteryGift = 101,
        MysteryGiftTrigger = 102,
        PromoLoyaltySR = StatusBoost,
        PromoBoostMeTrigger = MultiplySp,
        PromoDoubleXpTrigger = MultiplyXp,
        PromoLevelUpXp = LevelBlast,
        Turbo = TurboSpecialBonus,
        PiggyBoost = PiggySeed,
        PiggyHappyHour = PiggyMoreCoins,
        PromoSpecial = MultiplySpecialBonus,
        PromoTurbo = TurboSpecialBonus,
        PromAdditionalBonanzaMultiplier = DoubleWhiteWedges,
        CoinsSale = Sale,
        DoubleSp = MultiplySp,
        Bonus = MultiplySpecialBonus,
        /// <summary>
        /// Lower-case and snake_case names let case-sensitive Enum.Parse accept those exact
        /// spellings; both "turbo" and "Turbo" parse to 8.
        /// </summary>
        turbo = TurboSpecialBonus,
        double_white_wedges_boost = DoubleWhiteWedges,
        multiply_special_bonus = MultiplySpecialBonus,
        // value chosen
        Drink = 103,
        DoubleXp = MultiplyXp,
        TwiceBoom = DoubleBoom,
        LevelUpByMachine = LevelBlast,
        StoreBonusPromotion = DailySoreBonus,
        // value chosen
        BoldBet = 104,
        // value chosen
        TrsBonusConcreteOffer = 105,
        // values chosen
        PromoDailyBonusSlots = 106,
        PromoGoldOnly = 107,
        // value chosen
        RegistrationReminder = 108,
        Gifts1000 = JumboFreeGifts,
        Coins20 = JumboFreeCoins,
        Gifts10 = JumboFreeSpins,
        // value chosen
        MysteryGiftActivated = 109,
        MysteryGiftMultiplier = MysteryGiftWinMultiplier,
        MysteryGiftOneTimeMultiplier = MysteryGiftInGameMultiplier,
        /// <summary>
        /// HrPower, PromAdditionalBonanzaMultiplier and double_white_wedges_boost all equal
        /// DoubleWhiteWedges (12), so a switch can list only one of them.
        /// </summary>
        HrPower = DoubleWhiteWedges,
        Bonus_Special_EveningBonusBoost = MultiplySpecialBonus,
        lotto_bonus_premium_multiplier_all = LottoPremiumMultiplyAll,
        lotto_bonus_premium_multiplier_premium = LottoPremiumMultiplyPremium,
        LottoSpinPremium = LottoPremiumMultiplyAll,
        ExtraLottoSpinPremium = LottoPremiumMultiplyPremium
    }
}
