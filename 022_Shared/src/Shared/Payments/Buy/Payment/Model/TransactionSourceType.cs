namespace BRITEVEX.Shared.Payments.Model
{
    /// <summary>
    /// This enumeration contains possible sources for buy operation with source metadata (PurchaseMetadata.SourceType).
    /// </summary>
    public enum TransactionSourceType
    {
        /// <summary>
        /// Sent by client if other value is unknown.
        /// </summary>
        Unknown = -1,

        #region deprecated

        /// <summary>
        /// Deprecated. Must not be used.
        /// </summary>
        InApp = 1,

        #endregion

        /// <summary>
        /// Purchase made from out of money dialog.
        /// </summary>
        NotEnoughCoinsDialog = 2,

        /// <summary>
        /// Purchase made from payment page.
        /// </summary>
        DirectTab = 3,

        /// <summary>
        /// Purchase made from redeem dialog.
        /// </summary>
        GiftCardRedeemDialog = 4,

        /// <summary>
        /// Purchase made from personal offer dialog.
        /// </summary>
        PersonalizedOffer = 5,

        /// <summary>
        /// Deprecated. Must not be used.
        /// </summary>
        DealSpot = 6,

        /// <summary>
        /// Deprecated. Must not be used.
        /// </summary>
        Raffle = 7,

        /// <summary>
        /// Deprecated. Must not be used.
        /// </summary>
        IngamePromotion = 8,

        /// <summary>
        /// Purchase made from buy coins cross promo button.
        /// </summary>
        BuyCoinsButton = 9,

        /// <summary>
        /// Purchase made from buy powerups dialog.
        /// </summary>
        Powerups = 10,

        /// <summary>
        /// Purchase made from bonus completed dialog.
        /// </summary>
        BonusCompletionDialog = 11,

        /// <summary>
        /// Purchase made from replay bonus dialog.
        /// </summary>
        ReplayBonusDialog = 12,

        /// <summary>
        /// Purchase made from buy machine unlock dialog.
        /// </summary>
        BuyMachineUnlockDialog = 14,

        QuickBuy = 15,

        /// <summary>
        /// Purchase made from not enough money dialog.
        /// </summary>
        NotEnoughMoneyDialog = 17,

        /// <summary>
        /// Purchase made from respin mega bonus dialog.
        /// </summary>
        RespinMegaBonusDialog = 18,

        /// <summary>
        /// Purchase made from piggy bank dialog.
        /// </summary>
        PiggyBankDialog = 25,

        /// <summary>
        /// Purchase made from gold spin mega bonus dialog.
        /// </summary>
        GoldenSpinMegaBonus = 27,

        /// <summary>
        /// Deprecated. Must not be used.
        /// </summary>
        Mca = 28,

        /// <summary>
        /// Purchase made from promotion in lobby banner
        /// </summary>
        LobbyBanner = 29,

        /// <summary>
        /// Purchase made from promotion in bottom banner
        /// </summary>
        BottomBanner = 30,

        /// <summary>
        /// Purchase made from balance area
        /// </summary>
        BalanceArea = 31,

        /// <summary>
        /// Mini Game after Purchase
        /// </summary>
        MiniGameAfterPurchase = 32,

        /// <summary>
        /// Purchase made from collect all dialog.
        /// </summary> 
        CollectAll = 33,

        /// <summary>
        /// Mini Game after Purchase - Intro
        /// </summary>
        MiniGameAfterPurchaseIntro = 35,

        /// <summary>
        /// The purchase was made by Mini Game after personal offer
        /// </summary>
        MiniGameAfterPersonalOffer = 36,

        /// <summary>
        /// Purchase made from renew boosters dialog.
        /// </summary>
        RenewBooster = 38,

        MobileBanner = 39, 

        BoostMe = 40,
        
        BoostersPurchaseSuccessful = 43,
        
        CoinsTab = 100,
        
        BoostersTab = 101,

        // value chosen
        TopPanelButton = BuyCoinsButton,
        Boosters = BoostMe,
        BoosterRecovery = BoostersPurchaseSuccessful,
        Bonus_Mega_BestValue_Coins = BoostMe,
        // value chosen
        Gifts = 60,
        OutOfGameCoinsWindow = NotEnoughMoneyDialog,
        OutOfMinGameCoinsWindow = NotEnoughCoinsDialog,
    }
}
