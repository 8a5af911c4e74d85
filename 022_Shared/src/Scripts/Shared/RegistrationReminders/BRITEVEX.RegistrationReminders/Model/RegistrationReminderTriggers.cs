namespace BRITEVEX.RegistrationReminders.API.Model
{
    //! WARNING! Do not change numbers, because they are mapped to segments in our game profile database
    public enum RegistrationReminderTriggers
    {
        /// <summary>
        /// #1 trigger
        /// </summary>
        BackToLobbyFromMachine = 0,

        /// <summary>
        /// 11 and 23 achievements
        /// </summary>
        FiveInRow = 1,

        /// <summary>
        /// When user sends gif via Facebook, Whatsapp or Email
        /// </summary>
        ShareGift = 2,

        /// <summary>
        /// When user posted own promotion to Facebook/Whatsapp/etc
        /// </summary>
        PromotionSharing = 3,

        /// <summary>
        /// Collect 8 slotocards to max slotobook
        /// </summary>
        SlotoCards = 4,

        /// <summary>
        /// When user opens gift and click 'Share with friends' button
        /// </summary>
        MysteryGift = 5,

        /// <summary>
        /// Mega bonus sweepstakes
        /// </summary>
        MegaBonus = 6,

        /// <summary>
        /// When completed some specific lotto stage
        /// </summary>
        LottoBonus = 7,

        /// <summary>
        /// When user shares a machine feature's win (popups of the machines' ShowPopupComponent)
        /// </summary>
        Feature = 8, // value chosen: no file of the sources gives it
        ShareButtonClicked = 9, // value chosen: no file of the sources gives it

        /// <summary>
        /// X icons in a row on a machine (the N-in-row popup's sharing), as XInRowPopupComponentBase names the five-in-row trigger
        /// </summary>
        AfterXInRow = FiveInRow,

        /// <summary>
        /// A promotion shared from the panels' tooltips, as BottomPanelPromotionSharingController and TooltipControllerBase name it
        /// </summary>
        Sharing = PromotionSharing,
        SharingWindow = PromotionSharing,

        /// <summary>
        /// The free lotto's win shared, as LottoBonusFreeController names its trigger
        /// </summary>
        SlotFeature = LottoBonus,
        /// <summary>
        /// A machine feature's win shared from its own popup (the QueenOfHearts mini bonus), as MapsComponent names it
        /// </summary>
        GameFeature = Feature,

        /// <summary>
        /// When user shares the star dice bonus's win (StarDiceBonusController)
        /// </summary>
        ShareStarDiceBonus = 10, // value chosen: no file of the sources gives it
        /// <summary>
        /// The lotto premium's promotion shared from the lotto promo popup, as ShowLottoBonusReadyCommand names its trigger
        /// </summary>
        Lower = PromotionSharing,
        /// <summary>
        /// When user shares a tournament's win (TournamaniaWinMonitorController)
        /// </summary>
        SpecialEvent = 11, // value chosen: no file of the sources gives it
        /// <summary>
        /// A bonus game's coins win shared from its own popup (the Lucy scratch card promotion's), as LucyScratchCardPromotionComponent names it
        /// </summary>
        MoneyWinSharing = Feature,
        /// <summary>
        /// The premium lotto's win shared (the lotto stage's trigger), as LottoBonusPremiumController names it
        /// </summary>
        BonusWon = LottoBonus,
    }
}
