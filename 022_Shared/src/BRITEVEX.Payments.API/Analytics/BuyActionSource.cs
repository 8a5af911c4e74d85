/*
 * Lists where a purchase was started, pairing each numeric code with a text label in a
 * System.ComponentModel Description attribute. Most values are explicit and sparse, and a member
 * without an initializer takes the previous value plus one, so inserting a member between implicit
 * ones shifts every later number. Several names are aliases that reuse another member's value.
 * UserAction at the end holds separate string codes for the user's response.
 */
using System.ComponentModel;

namespace BRITEVEX.Payments.API.Analytics
{
    /// <summary>
    /// Declaration order is not numeric order; for example CollectAll = 23 comes before
    /// BoostersPurchaseSuccessful = 21. Code that sorts or ranges over members should use the
    /// values, not their position.
    /// </summary>
    public enum BuyActionSource
    {
        //isn't used in client
        [Description("")]
        Unknown = -1,

        [Description("client")]
        Client = 0,

        /// <summary>
        /// Implicit values count up from Client = 0: OutOfMoney is 1, ReplayBonus 2, UnlockMachine
        /// 3 and GoldSpin 4. DoubleXp then jumps to 6, so no member takes 5.
        /// </summary>
        [Description("out_of_money")]
        OutOfMoney,

        [Description("replay_bonus")]
        ReplayBonus,

        [Description("unlock_machine")]
        UnlockMachine,

        [Description("slot4gold")]
        GoldSpin,

        //isn't used in client
        [Description("double_xp")]
        DoubleXp = 6,

        /// <summary>
        /// Counting resumes after DoubleXp = 6: PoDialog is 7, InApp 8, Monetization 9 and
        /// BalanceLayout 10.
        /// </summary>
        [Description("po_dialog")]
        PoDialog,

        [Description("in_app")]
        InApp,

        [Description("monetization")]
        Monetization,

        [Description("balance_layout")]
        BalanceLayout,

        // At PM request we should call it quickBuy for AppFigures but in MA it will be called coinsPackBanner
        [Description("balance_area")]
        QuickBuy,
        
        /// <summary>
        /// ClassicArena is 12, following QuickBuy at 11.
        /// </summary>
        [Description("classic_arena")]
        ClassicArena,

        // Call balancePageMegaPiggy in MA 1 month before servers update, in AppFigures call it piggyBank
        [Description("piggy_bank")]
        PiggyBank,

        [Description("mgap")]
        MGAP,

        //isn't used in client
        [Description("timeIsUp")]
        TimeIsUp,

        [Description("mobile_banner")]
        MobileBanner,

        // Call globalCoinPacks in MA 1 month before servers update, in AppFigures call it buyCoinsPaymentPage
        [Description("buy_coins_payment_page")]
        BuyCoinsPaymentPage,

        // Call globalCoinPacksBooster in MA 1 month before servers update, in AppFigures call it buyBoostersPaymentPage
        [Description("buy_boosters_payment_page")]
        BuyBoostersPaymentPage,

        /// <summary>
        /// BoostMe is 19, after BuyBoostersPaymentPage at 18. No member takes 20 or 22.
        /// </summary>
        [Description("boost_me")]
        BoostMe,

        [Description("eventsPageInCollectAll")]
        CollectAll = 23,

        [Description("boosters_purchase_successful")]
        BoostersPurchaseSuccessful = 21,

        // Call delightDollar in MA 1 month before servers update, in AppFigures call it HRPowerPopup
        [Description("hr_power_popup")] HRPowerPopup = 24,

        /// <summary>
        /// MGAPO is 25, following HRPowerPopup = 24. McaLeftBuyCoins is then 26 and McaLeftBoosters
        /// 27, so the explicit 28 on McaLeftPiggyBank matches the count.
        /// </summary>
        [Description("mgapo")]
        MGAPO,

        // Call balancePageCoinPack in MA 1 month before servers update, in AppFigures call it mca_left_buy_coins
        [Description("mca_left_buy_coins")]
        McaLeftBuyCoins,

        // Call walletTab in MA 1 month before servers update, in AppFigures call it mca_left_boosters
        [Description("mca_left_boosters")]
        McaLeftBoosters,

        // Call walletTab in MA 1 month before servers update, in AppFigures call it mca_left_piggy_bank
        [Description("mca_left_piggy_bank")] McaLeftPiggyBank = 28,

        [Description("lottobonusPremium")]
        LottoBonusPremium = 33,

        [Description("lottobonusPremiumAreYouSure")]
        LottoBonusPremiumAreYouSure,

        [Description("delightDollarAreYouSure")]
        HRPowerReminder = 34,

        [Description("tartopPopup")] ClickOnPoInLobby = 38,

        // value chosen
        ButtonOnFlagAnimation = ClickOnPoInLobby,
        /// <summary>
        /// These aliases reuse PoDialog (7) or ClickOnPoInLobby (38) and carry no Description of
        /// their own. A stored 7 or 38 cannot tell which name was meant, and Enum.ToString on such
        /// a value may return any of the names sharing it.
        /// </summary>
        GameLaunch = PoDialog,
        // value chosen
        PopupWindow = ClickOnPoInLobby,
        PopUpBubble = PoDialog,
        PersonalOffersButtonCounter = ClickOnPoInLobby,
        PersonalOffersButton = PoDialog,

        /// <summary>
        /// GcpStoreBonusBanner is 40, and the implicit McaLeftStoreBonus that follows is 41.
        /// </summary>
        [Description("storeBonusBanner")]
        GcpStoreBonusBanner = 40,

        [Description("mca_left_store_bonus")]
        McaLeftStoreBonus,

        //isn't used in client for any clients except FB
        [Description("gift_after_purchase")]
        GiftAfterPurchase = 43,

        /// <summary>
        /// Counting continues from GiftAfterPurchase = 43: PiggyBankPanel is 44,
        /// PiggyBankAfterOutOfCoins 45, GoldenSpinAreYouSure 46 and MegaBonusBoostMePopup 47.
        /// </summary>
        [Description("piggy_bank_panel")]
        PiggyBankPanel,

        [Description("piggy_bank_after_out_of_coins")]
        PiggyBankAfterOutOfCoins,

        [Description("slot4goldAreYouSure")]
        GoldenSpinAreYouSure,

        [Description("MegaBonusBoostMePopup")]
        MegaBonusBoostMePopup,

        [Description("secondCurrency_balanceButton")] 
        SecondCurrencyBalanceButton = 82,

        [Description("top_bar_promo_code")]
        PromoCode = 86,

        [Description("in_app_promo_code")]
        PromoCodeFromInApp = 89,

        [Description("notEnoughGems")]
        NotEnoughGems = 95,

        [Description("bottomBarButton")]
        BottomBarButton = 97,

        [Description("in_app_open_payment_page_gems")]
        InAppOpenPaymentPageGems = 100,
        
        [Description("cashbackButton")] CashbackButton = 105,

        [Description("slotoClubArena")]
        SlotoClubArena = 106,

        [Description("paymentPage_updatedPopup")]
        PaymentPageUpdatedPopup = 108,

        /// <summary>
        /// PiggyBankOutOfCoinsOnlyPiggyFlow takes 117 and Deeplink 118 implicitly from this 116.
        /// </summary>
        [Description("piggy_bank_out_of_coins_flow_best_value")]
        PiggyBankOutOfCoinsBestValueFlow = 116,

        [Description("piggy_bank_out_of_coins_only_piggy_flow")]
        PiggyBankOutOfCoinsOnlyPiggyFlow,

        [Description("deeplink")]
        Deeplink,

        [Description("restore_your_balance")] 
        RestoreYourBalance = 120,

        /// <summary>
        /// HotTodayInApp has no Description attribute, unlike its neighbours, so a Description
        /// lookup on 155 finds no label.
        /// </summary>
        HotTodayInApp = 155,

        /// <summary>
        /// ROOGFarmDogProgress is 171, ROOGGemsMissionsPowerUp 172 and ROOGHeroesCooldown 173. The
        /// next member sets 174 explicitly.
        /// </summary>
        [Description("farm_dog")]
        ROOGFarmDog = 170,

        [Description("farm_dog_progress")]
        ROOGFarmDogProgress,

        [Description("missions_gems_power_up")]
        ROOGGemsMissionsPowerUp,

        [Description("seasonal_heroes_animation_roog")]
        ROOGHeroesCooldown,

        [Description("challenges_extra_spins")]
        ROOGChallengesExtraSpins = 174,

        [Description("save_time_machine")]
        ROOGSaveTimeMachine = 176,

        [Description("challenges_guard_map_gems")]
        Civil3Guard = 180,

        [Description("challenges_guard_map_gems_progress")]
        Civil3GuardProgress,

        [Description("challenges_guard_map_gems_roog")]
        ROOGCivil3Guard,

        [Description("challenges_guard_map_gems_progress_roog")]
        ROOGCivil3GuardProgress,

        /// <summary>
        /// Many later members share both name and number with TransactionSourceType, such as
        /// ROOGFarmDog 170 and CasinoGuard 291. Not all of them do: BallinkoDeluxe is 185 here and
        /// 186 there. A numeric cast between the two enums therefore does not keep the name for
        /// every member.
        /// </summary>
        [Description("bd_gpk")] BallinkoDeluxe = 185,

        [Description("bd_are_you_sure")] 
        BallinkoDeluxeAreYouSure,
        
        [Description("leprechaun_info_panel")]
        LeprechaunInfo = 187,

        [Description("snake_gems")]
        SnakeShield = 189,

        /// <summary>
        /// ROOGSnakeShield is 206, yet it is declared before the 197–204 group. Explicit values
        /// keep the numbers independent of position.
        /// </summary>
        [Description("snake_gems_roog")]
        ROOGSnakeShield = 206,

        /// <summary>
        /// The following implicit members run 198 through 204, ending at
        /// The69FunGameManiaUpgradeForFunPoints.
        /// </summary>
        [Description("oh_my_gold_gems")]
        The69FunGameManiaForGems = 197,

        [Description("oh_my_blondes_gems")]
        The69FunBlondsForGems,

        [Description("oh_my_gold_gems_roog")]
        ROOGThe69FunGameManiaForGems,

        [Description("oh_my_blondes_gems_roog")]
        ROOGThe69FunBlondsForGems,

        [Description("oh_my_blondes_fun_points")]
        The69FunGirlsForFunPoints,

        [Description("oh_my_gold_fun_points")]
        The69FunGameManiaForFunPoints,

        [Description("oh_my_blondes_fun_points_upgrade")]
        The69FunGirlsUpgradeForFunPoints,

        [Description("oh_my_gold_fun_points_upgrade")]
        The69FunGameManiaUpgradeForFunPoints,

        [Description("shopping_spree_intro_gift_card")]
        AdditionalGiftCards = 208,

        [Description("decoder_extra_time")]
        HiddenObjectExtraTime = 219,

        [Description("decoder_extra_time_roog")]
        ROOGHiddenObjectExtraTime = 220,

        [Description("examples_deluxe")]
        BallinkoHeatDeluxe = 236,

        [Description("examples_deluxe_are_you_sure")]
        BallinkoHeatDeluxeAreYouSure = 237,

        [Description("emojis_extra_picks")]
        ShinySlotoCityGameExtraPicks = 244,

        [Description("emojis_extra_picks_roog")]
        ROOGShinySlotoCityGameExtraPicks  = 245,

        /// <summary>
        /// ShinyTVGameExtraPicks at 217 is declared after the 244–245 pair. Only the explicit
        /// values fix the numbers.
        /// </summary>
        [Description("movies_extra_picks")]
        ShinyTVGameExtraPicks = 217,

        [Description("movies_extra_picks_roog")]
        ROOGShinyTVGameExtraPicks = 218,

        [Description("celebrations_extra_picks")]
        ShinyCelebrationsGameExtraPicks = 249,

        [Description("celebrations_extra_picks_roog")]
        ROOGShinyCelebrationsGameExtraPicks = 250,

        /// <summary>
        /// The members after this one count up implicitly, from AstrologyOneWeekFireEvent at 257 to
        /// ClansMascot at 264.
        /// </summary>
        [Description("astrology_one_week_game_mania")]
        AstrologyOneWeekGameMania = 256,

        [Description("astrology_one_week_fire_event")]
        AstrologyOneWeekFireEvent,

        [Description("astrology_one_week_game_mania_roog")]
        ROOGAstrologyOneWeekGameMania,

        [Description("astrology_one_week_fire_event_roog")]
        ROOGAstrologyOneWeekFireEvent,

        [Description("astrology_air_event")]
        AstrologyAirEvent,

        [Description("astrology_game_mania")]
        AstrologyGameMania,

        [Description("astrology_fire_event_upgrade")]
        AstrologyFireEventUpgrade,

        [Description("astrology_game_mania_upgrade")]
        AstrologyGameManiaUpgrade,

        [Description("clans_market_gems_banner")]
        ClansMascot,

        [Description("boosters_bonus_episodes_multiplier_roog")]
        ROOGBoosterBonusEpisodes2 = 270,

        [Description("clans_market_gems_banner_roog")]
        ROOGClansMascot = 284,

        [Description("silver_lion_for_gems")] 
        SilverLion2Premium = 285,
        
        /// <summary>
        /// CasinoGuard at 291 is the highest value in the enum.
        /// </summary>
        [Description("casino_guard_map_shop_box")] 
        CasinoGuard = 291
    }

    /// <summary>
    /// This class has no access modifier, so it is internal to the assembly. Its codes are strings
    /// rather than enum values, so comparisons must use the exact text.
    /// </summary>
    static class UserAction
    {
        internal const string Canceled = "0";
        internal const string Completed = "1";
        internal const string CollectStoreBonus = "2";
    }
}
